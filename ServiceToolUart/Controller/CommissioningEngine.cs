/*
 * Builds byte frames for commissioning requests to indoor units. Each public overload builds a
 * hex-digit string: a command prefix looked up by command, then encoded fields. The private
 * CreateSendData(string) turns each pair of hex digits into a byte and appends a checksum. The
 * prefix table is read from a file on first use and cached in _collection for the life of the
 * engine.
 */
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.Manager;

namespace ServiceToolUart.Controller;

public class CommissioningEngine
{
    /// <summary>
    /// Stays null until GetCommissioningCommand first needs it, then holds the table loaded from
    /// the equipment's commissioning file.
    /// </summary>
    private CommissioningCommandCollection? _collection;
    private ConnectableEquipmentEntity _equipment;

    public CommissioningEngine(ConnectableEquipmentEntity equipment)
    {
        _equipment = equipment;
    }

    /// <summary>
    /// 室内機動作モード変更要求データを作成する
    /// </summary>
    public Byte[] CreateSendData(CommissioningCommand command)
    {
        return CreateSendData(CreateModeChangeCommand(command));
    }

    /// <summary>
    /// 送信するデータを作成する
    /// </summary>
    public Byte[] CreateSendData(int no, Drive drive, CommissioningMode mode)
    {
        return CreateSendData(CreateModeChangeCommand(no, drive, mode));
    }

    /// <summary>
    /// 送信するデータを作成する
    /// </summary>
    public Byte[] CreateSendData(int no, CommissioningButtonAction action, CommissioningMode mode)
    {
        return CreateSendData(CreateModeChangeCommand(no, action, mode));
    }

    /// <summary>
    /// 送信するデータを作成する
    /// </summary>
    public Byte[] CreateSendData(int no, AirSpeed speed, decimal temperature)
    {
        return CreateSendData(CreateSettingChangeCommand(no, speed, temperature));
    }

    /// <summary>
    /// 送信するデータを作成する
    /// </summary>
    private Byte[] CreateSendData(String message)
    {
        List<Byte> buffer = new List<Byte>();
        int sum = 0;

        // Reads two characters per byte, so an odd-length message makes the last Substring throw
        // ArgumentOutOfRangeException.
        for (int index = 0; index <= message.Length - 1; index+=2)
        {
            String value = message.Substring(index, 2);

            var byteValue = value.HexStringToInteger();
            buffer.Add(Convert.ToByte(byteValue));

            // The first byte is left out of the checksum; every byte after it is summed.
            if (buffer.Count > 1)
            {
                sum += byteValue;
            }
        }

        // Two's complement of the low byte of the sum, so the summed bytes plus this byte add to 0
        // mod 256. For example, bytes 0x02 0x10 0x21 give sum 0x31 and checksum 0xCF.
        buffer.Add(Convert.ToByte(((~sum) + 1) & 0xFF));
        return buffer.ToArray();
    }

    /// <summary>
    /// 室内機動作モード変更要求データ
    /// </summary>
    private String CreateModeChangeCommand(CommissioningCommand command)
    {
        return GetCommissioningCommand(command);
    }

    /// <summary>
    /// 室内機動作モード変更要求データ
    /// </summary>
    private String CreateModeChangeCommand(int no, Drive drive, CommissioningMode mode)
    {
        // Any Drive other than On is sent as Off.
        return drive == Drive.On
            ? CreateModeChangeCommand(no, CommissioningButtonAction.On, mode)
            : CreateModeChangeCommand(no, CommissioningButtonAction.Off, mode);
    }

    /// <summary>
    /// 室内機動作モード変更要求データ
    /// </summary>
    private String CreateModeChangeCommand(int no, CommissioningButtonAction action, CommissioningMode mode)
    {
        // The high nibble holds the button action and the low nibble the mode; an unmatched value
        // adds nothing. Example: On plus Heat gives 0x12, so unit 3 becomes the prefix followed by
        // "0312".
        int value = 0x00;

        switch (action)
        {
            case CommissioningButtonAction.On:
                value += 0x10;
                break;
            case CommissioningButtonAction.Off:
                value += 0x20;
                break;
            case CommissioningButtonAction.Test:
                value += 0x30;
                break;
            default:
                break;
        }

        switch (mode)
        {
            case CommissioningMode.None:
                break;
            case CommissioningMode.Cool:
                value += 0x01;
                break;
            case CommissioningMode.Heat:
                value += 0x02;
                break;
            case CommissioningMode.Dry:
                value += 0x04;
                break;
            case CommissioningMode.Fan:
                value += 0x05;
                break;
            default:
                break;
        }

        return $"{GetCommissioningCommand(CommissioningCommand.ModeChange)}{no:X2}{value:X2}";
    }

    /// <summary>
    /// 室内機風量・風向変化要求データ
    /// </summary>
    private string CreateSettingChangeCommand(int no, AirSpeed speed, decimal temperature)
    {
        int airSpeed = 0x00;
        int setTemperature;

        switch (speed)
        {
            case AirSpeed.Auto:
                airSpeed += 0x02;
                break;
            case AirSpeed.High:
                airSpeed += 0x03;
                break;
            case AirSpeed.Middle:
                airSpeed += 0x04;
                break;
            case AirSpeed.Low:
                airSpeed += 0x05;
                break;
            default:
                break;
        }

        // Example: 24.0 gives (24.35 / 0.5) = 48.7, which rounds to 49 (0x31); 24.5 gives 49.7,
        // which rounds to 50 (0x32).
        double convertTemperature = (double)temperature;
        setTemperature = Convert.ToInt32(((convertTemperature + 0.35) / 0.5));

        // The speed is one hex digit wide, followed by two-digit temperature and unit number
        // fields.
        return $"{GetCommissioningCommand(CommissioningCommand.SettingChange)}{airSpeed:X}{setTemperature:X2}{no:X2}";
    }

    private string GetCommissioningCommand(CommissioningCommand command)
    {
        // Lazy load: the file is read once, and later calls reuse the cached table.
        if(_collection == null)
        {
            CommissioningCommandManager commissioningCommandManager = new CommissioningCommandManager();

            String filePath = AppUtils.GetAppFilePath(_equipment.Commissioning);
            _collection = commissioningCommandManager.Read(filePath);
        }

        return _collection.GetEntity(command).Message;
    }
}
