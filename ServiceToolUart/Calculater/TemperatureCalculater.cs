/*
 * Derives per-indoor temperature figures and display strings from the shared unit status and
 * defaults. Instance keeps one process-wide object: the first call fixes SystemType and, for the
 * system-type overload, the defaults, while later calls swap the unit status. Every lookup method
 * takes a 1-based indoor number and reads Indoors at indoorNo - 1. The numeric methods return 0
 * for a disconnected or non-running unit or an unrecognised mode. The string getters return
 * SensorDisabledValue for a disconnected unit or disabled sensor and otherwise one-decimal text,
 * adjusted for fresh-air types in some cases.
 */
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.Manager;

namespace ServiceToolUart.Calculater
{
    public class TemperatureCalculater : AbstractCalculater
    {
        static TemperatureCalculater? _instance;
        public DefaultsEntity Defaults { get; private set; }
        /// <summary>
        /// Text shown in place of a reading for a disconnected unit or a disabled sensor.
        /// </summary>
        public static readonly string SensorDisabledValue = "----";

        private TemperatureCalculater(int systemType, UnitStatusEntity unitStatus) : base(systemType, unitStatus)
        {
            var manager = new DefaultsManager();
            Defaults = manager.Read().GetDefault(systemType);
        }
        private TemperatureCalculater(DefaultsEntity defaults, UnitStatusEntity unitStatus) : base(defaults.SystemType, unitStatus)
        {
            Defaults = defaults;
        }

        /// <summary>
        /// The systemType argument is used only on the first call; afterward only the unit status
        /// changes.
        /// </summary>
        public static TemperatureCalculater Instance(int systemType, UnitStatusEntity unitStatus)
        {
            if (_instance == null)
            {
                _instance = new TemperatureCalculater(systemType, unitStatus);
            }
            else
            {
                _instance.SetUnitStatus(unitStatus);
            }

            return _instance;
        }

        /// <summary>
        /// Replaces Defaults on each later call but keeps the SystemType from the first
        /// construction.
        /// </summary>
        public static TemperatureCalculater Instance(DefaultsEntity defaults, UnitStatusEntity unitStatus)
        {
            if (_instance == null)
            {
                _instance = new TemperatureCalculater(defaults, unitStatus);
            }
            else
            {
                _instance.Defaults = defaults;
                _instance.SetUnitStatus(unitStatus);
            }

            return _instance;

        }

        /// <summary>
        /// 製品側補正後の室内温度を取得します。
        /// </summary>
        /// <param name="indoorNo"></param>
        /// <returns></returns>
        public double GetReviseConditionTemperature(int indoorNo)
        {
            var indoor = UnitStatus.Indoors[indoorNo - 1];
            var value = GetConditionTemperature(indoorNo);
            // Only FreshAirTypeCode types are scaled: the condition temperature is multiplied by
            // the coefficient looked up from that same temperature, e.g. 8.0 with a coefficient of
            // 0.9 gives 7.2.
            if (Defaults.FreshAirTypeCode.Contains(indoor.Type))
            {
                value *= GetCoefficient(indoorNo, value);
            }

            return value;
        }

        /// <summary>
        /// 室内温度を取得します。
        /// </summary>
        /// <param name="indoorNo"></param>
        /// <returns></returns>
        public double GetConditionTemperature(int indoorNo)
        {
            var indoor = UnitStatus.Indoors[indoorNo - 1];
            // A disconnected unit, or one whose Drive is anything other than 1, yields 0.
            if (!indoor.Connect.Value || indoor.Drive != 1)
            {
                return 0d;
            }

            // Mode text is upper-cased before comparing, so a match only happens when CoolModeName
            // and HeatModeName are stored in upper case. Cooling gives TC1 minus TCJ, e.g. 12.0 −
            // 5.0 = 7.0.
            if (indoor.OperationMode.ToUpperInvariant() == Defaults.CoolModeName)
            {
                return indoor.Temperature.TC1 - indoor.Temperature.TCJ;
            }
            else if (indoor.OperationMode.ToUpperInvariant() == Defaults.HeatModeName)
            {
                // Heating prefers TC2 when its sensor is enabled and falls back to TCJ otherwise,
                // subtracting either one from TG.
                if (indoor.Temperature.TC2.Enabled)
                {
                    return indoor.Temperature.TG - indoor.Temperature.TC2;
                }
                else
                {
                    return indoor.Temperature.TG - indoor.Temperature.TCJ;
                }
            }

            // Any other mode gives 0.
            return 0d;
        }

        public double GetCoefficient(int indoorNo)
        {
            // Convenience overload that computes the condition temperature itself before the table
            // lookup.
            return GetCoefficient(indoorNo, GetConditionTemperature(indoorNo));
        }

        public double GetCoefficient(int indoorNo, double temperature)
        {
            var indoor = UnitStatus.Indoors[indoorNo - 1];
            if (!indoor.Connect.Value || indoor.Drive != 1)
            {
                return 0d;
            }

            // The temperature passed through RoundDown(0) is the key into the mode's coefficient
            // table, not the raw reading.
            var value = temperature.RoundDown(0);
            if (indoor.OperationMode.ToUpperInvariant() == Defaults.CoolModeName)
            {
                return Defaults.CoolCoefficient.GetValue(value);
            }
            else if (indoor.OperationMode.ToUpperInvariant() == Defaults.HeatModeName)
            {
                return Defaults.HeatCoefficient.GetValue(value);
            }

            // Any other mode gives 0.
            return 0d;
        }

        public double GetRelativeCapacity(int indoorNo)
        {
            var indoor = UnitStatus.Indoors[indoorNo - 1];

            if (!indoor.Connect.Value || indoor.Drive != 1)
            {
                return 0d;
            }

            if (indoor.OperationMode.ToUpperInvariant() == Defaults.CoolModeName)
            {
                // Cooling feeds TA minus TCJ into CoolRelativeEquation and scales the result by
                // the coefficient, which GetCoefficient recomputes from the condition temperature.
                return Defaults.CoolRelativeEquation.GetValue(indoor.Temperature.TA - indoor.Temperature.TCJ) * GetCoefficient(indoorNo);
            }
            else if (indoor.OperationMode.ToUpperInvariant() == Defaults.HeatModeName)
            {
                // Heating works the same way, using TG minus TA with HeatRelativeEquation.
                return Defaults.HeatRelativeEquation.GetValue(indoor.Temperature.TG - indoor.Temperature.TA) * GetCoefficient(indoorNo);
            }

            return 0d;
        }

        public string GetTF(int indoorNo)
        {
            var indoor = UnitStatus.Indoors[indoorNo - 1];

            // The connection is checked before the sensor flag; either failing gives
            // SensorDisabledValue.
            if (!indoor.Connect.Value)
            {
                return SensorDisabledValue;
            }

            if (!indoor.Temperature.TF.Enabled)
            {
                return SensorDisabledValue;
            }

            // "f1" formats with one decimal in the current culture, e.g. 23.46 shows as 23.5.
            return indoor.Temperature.TF.Value.ToString("f1");
        }

        public string GetTA(int indoorNo)
        {
            var indoor = UnitStatus.Indoors[indoorNo - 1];

            if (!indoor.Connect.Value)
            {
                return SensorDisabledValue;
            }

            if (!indoor.Temperature.TA.Enabled)
            {
                return SensorDisabledValue;
            }

            // Fresh-air types get mode-dependent display offsets; other types and modes fall
            // through to the raw reading.
            if (Defaults.FreshAirTypeCode.Contains(indoor.Type))
            {
                // HEAT
                if (indoor.OperationMode.ToUpperInvariant() == Defaults.HeatModeName)
                {
                    // 設定温度20℃一定換気機搭載時

                    if (indoor.Type == Defaults.ContantsFreshAirConfiguration)
                    {
                        // The constant fresh-air configuration shows TA minus 20 in heating, e.g.
                        // 45.0 shows as 25.0; other fresh-air types show raw TA.
                        return (indoor.Temperature.TA.Value - 20).ToString("f1");
                    }

                    return indoor.Temperature.TA.Value.ToString("f1");
                }
                // COOL
                else if (indoor.OperationMode.ToUpperInvariant() == Defaults.CoolModeName)
                {
                    // Cooling shows TA plus 6, e.g. 24.3 shows as 30.3.
                    return (indoor.Temperature.TA.Value + 6).ToString("f1");
                }
            }

            return indoor.Temperature.TA.Value.ToString("f1");
        }

        /// <summary>
        /// Raw TA with only the connection and sensor checks, for callers that want no fresh-air
        /// adjustment.
        /// </summary>
        public string GetNoFreshAirTA(int indoorNo)
        {
            var indoor = UnitStatus.Indoors[indoorNo - 1];

            if (!indoor.Connect.Value)
            {
                return SensorDisabledValue;
            }

            if (!indoor.Temperature.TA.Enabled)
            {
                return SensorDisabledValue;
            }

            return indoor.Temperature.TA.Value.ToString("f1");
        }

        public string GetTC1(int indoorNo)
        {
            var indoor = UnitStatus.Indoors[indoorNo - 1];

            if (!indoor.Connect.Value)
            {
                return SensorDisabledValue;
            }

            if (!indoor.Temperature.TC1.Enabled)
            {
                return SensorDisabledValue;
            }

            if (Defaults.FreshAirTypeCode.Contains(indoor.Type))
            {
                // COOL
                if (indoor.OperationMode.ToUpperInvariant() == Defaults.CoolModeName)
                {
                    var distanceFF = indoor.Temperature.TFDifference.Value;
                    var distanceTA = indoor.Temperature.TADifference.Value;

                    // Fresh-air cooling display is TC1 + TFDifference − TADifference + 12, e.g.
                    // 5.0 + 2.0 − 1.5 + 12 = 17.5.
                    return (indoor.Temperature.TC1.Value + distanceFF - distanceTA + 12).ToString("f1");
                }
            }

            return indoor.Temperature.TC1.Value.ToString("f1");
        }

        /// <summary>
        /// Raw TC1 with only the connection and sensor checks.
        /// </summary>
        public string GetNoFreshAirTC1(int indoorNo)
        {
            var indoor = UnitStatus.Indoors[indoorNo - 1];

            if (!indoor.Connect.Value)
            {
                return SensorDisabledValue;
            }

            if (!indoor.Temperature.TC1.Enabled)
            {
                return SensorDisabledValue;
            }

            return indoor.Temperature.TC1.Value.ToString("f1");
        }

        public string GetTC2(int indoorNo)
        {
            var indoor = UnitStatus.Indoors[indoorNo - 1];

            if (!indoor.Connect.Value)
            {
                return SensorDisabledValue;
            }

            // TC2 must be enabled even for the fresh-air heating cases below, whose formulas do
            // not read TC2.
            if (!indoor.Temperature.TC2.Enabled)
            {
                return SensorDisabledValue;
            }

            if (Defaults.FreshAirTypeCode.Contains(indoor.Type))
            {
                // HEAT
                if (indoor.OperationMode.ToUpperInvariant() == Defaults.HeatModeName)
                {
                    var distanceFF = indoor.Temperature.TFDifference.Value;
                    var distanceTA = indoor.Temperature.TADifference.Value;

                    // 一定換気機
                    if (indoor.Type == Defaults.ContantsFreshAirConfiguration)
                    {
                        var standardTC = 29d;
                        // Constant configuration: TCJ + TFDifference + TADifference − 29, e.g.
                        // 40.0 + 1.0 + 2.0 − 29 = 14.0.
                        return (indoor.Temperature.TCJ.Value + distanceFF + distanceTA - standardTC).ToString("f1");
                    }

                    // 全熱交換器
                    if (indoor.Type == Defaults.AllFreshAirConfiguration)
                    {
                        // The all-fresh-air configuration subtracts AllFreshAirTC2Correction
                        // instead of 29; any other fresh-air type shows raw TC2.
                        var correctioinValue = Defaults.AllFreshAirTC2Correction;
                        return (indoor.Temperature.TCJ.Value + distanceFF + distanceTA - correctioinValue).ToString("f1");
                    }
                }
            }

            return indoor.Temperature.TC2.Value.ToString("f1");
        }

        /// <summary>
        /// Raw TC2 with only the connection and sensor checks.
        /// </summary>
        public string GetNoFreshAirTC2(int indoorNo)
        {
            var indoor = UnitStatus.Indoors[indoorNo - 1];

            if (!indoor.Connect.Value)
            {
                return SensorDisabledValue;
            }

            if (!indoor.Temperature.TC2.Enabled)
            {
                return SensorDisabledValue;
            }

            return indoor.Temperature.TC2.Value.ToString("f1");
        }

        public string GetTCJ(int indoorNo)
        {
            var indoor = UnitStatus.Indoors[indoorNo - 1];

            if (!indoor.Connect.Value)
            {
                return SensorDisabledValue;
            }

            if (!indoor.Temperature.TCJ.Enabled)
            {
                return SensorDisabledValue;
            }

            if (Defaults.FreshAirTypeCode.Contains(indoor.Type))
            {
                // HEAT
                if (indoor.OperationMode.ToUpperInvariant() == Defaults.HeatModeName)
                {
                    // In heating, a fresh-air unit shows no TCJ reading even when the sensor is
                    // enabled.
                    return SensorDisabledValue;
                }
            }

            return indoor.Temperature.TCJ.Value.ToString("f1");
        }

        /// <summary>
        /// Raw TCJ with only the connection and sensor checks.
        /// </summary>
        public string GetNoFreshAirTCJ(int indoorNo)
        {
            var indoor = UnitStatus.Indoors[indoorNo - 1];

            if (!indoor.Connect.Value)
            {
                return SensorDisabledValue;
            }

            if (!indoor.Temperature.TCJ.Enabled)
            {
                return SensorDisabledValue;
            }

            return indoor.Temperature.TCJ.Value.ToString("f1");
        }

        /// <summary>
        /// Plain readings with the usual connection and sensor checks and no type-based adjustment.
        /// </summary>
        public string GetTOA(int indoorNo)
        {
            var indoor = UnitStatus.Indoors[indoorNo - 1];

            if (!indoor.Connect.Value)
            {
                return SensorDisabledValue;
            }

            if (!indoor.Temperature.TOA.Enabled)
            {
                return SensorDisabledValue;
            }

            return indoor.Temperature.TOA.Value.ToString("f1");
        }

        public string GetTSA(int indoorNo)
        {
            var indoor = UnitStatus.Indoors[indoorNo - 1];

            if (!indoor.Connect.Value)
            {
                return SensorDisabledValue;
            }

            if (!indoor.Temperature.TSA.Enabled)
            {
                return SensorDisabledValue;
            }

            return indoor.Temperature.TSA.Value.ToString("f1");
        }

        /// <summary>
        /// Returns the difference reading itself, the same value GetTC1 and GetTC2 add in their
        /// fresh-air formulas.
        /// </summary>
        public string GetTADifference(int indoorNo)
        {
            var indoor = UnitStatus.Indoors[indoorNo - 1];

            if (!indoor.Connect.Value)
            {
                return SensorDisabledValue;
            }

            if (!indoor.Temperature.TADifference.Enabled)
            {
                return SensorDisabledValue;
            }

            return indoor.Temperature.TADifference.Value.ToString("f1");
        }

        public string GetTFDifference(int indoorNo)
        {
            var indoor = UnitStatus.Indoors[indoorNo - 1];

            if (!indoor.Connect.Value)
            {
                return SensorDisabledValue;
            }

            if (!indoor.Temperature.TFDifference.Enabled)
            {
                return SensorDisabledValue;
            }

            return indoor.Temperature.TFDifference.Value.ToString("f1");
        }
    }
}
