using System.Reflection;
using ServiceTool.WebActivation.Models;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;
using ServiceToolUart.Manager;
using ServiceToolUart.Models;
using ServiceToolUart.ViewModels;
using Xunit;

namespace ServiceToolUart.Tests;

/// <summary>
/// The start's own logic: the shipped equipment and model lists, the parameters kept from one run
/// to the next, and the registration form.
/// </summary>
public class StartTests
{
    [Fact]
    public void ShippedEquipmentAndModelListsAreRead()
    {
        var equipments = new EquipmentManager().Read();
        var models = new SelectModelManager().Read();

        Assert.Equal(2, equipments.GetEquipmentCollection(EquipmentType.Indoor).Count);
        Assert.Equal(2, models.GetColumList(0).Count);
        Assert.All(models.GetColumList(0), m => Assert.NotNull(equipments.GetEquipment(EquipmentType.Indoor, int.Parse(m.Type))));
    }

    // App.Application_Exit writes the parameters and App.CreateShell loads them for the next run
    // (Parameter itself holds WPF-typed indication items, so the file's own object is used). The
    // file goes under LocalApplicationData, in the folder of the test host's product.
    [Fact]
    public void ParametersWrittenAtExitComeBackAtStart()
    {
        var path = Path.Combine(AppUtils.GetAppLocalDataPath(), AppUtils.GetAppSetting("parameter"));
        var exiting = new ApplicationParameter { Language = "ja", PressureUnit = PressureUnits.Psi, TemperatureUnit = TemperatureUnits.Fahrenheit, CapacityUnit = PowerUnits.Ton, WeightUnit = GravityUnits.Lbs };
        exiting.SerialSetting.BaudRate = 19200;
        exiting.SerialSetting.CommunicationFormat = CommunicationFormat.Parallel;
        exiting.RecordSetting.FrameCount = 60;
        exiting.RecordSetting.FileName = "record.ddw";
        try
        {
            exiting.Write();
            var loaded = new ApplicationParameter();
            loaded.Load();

            Assert.Equal(("ja", PressureUnits.Psi, TemperatureUnits.Fahrenheit, PowerUnits.Ton, GravityUnits.Lbs),
                (loaded.Language, loaded.PressureUnit, loaded.TemperatureUnit, loaded.CapacityUnit, loaded.WeightUnit));
            Assert.Equal((19200, CommunicationFormat.Parallel), (loaded.SerialSetting.BaudRate, loaded.SerialSetting.CommunicationFormat));
            Assert.Equal((60, ""), (loaded.RecordSetting.FrameCount, loaded.RecordSetting.FileName));

            // A blank saved language is taken from the initial parameters; the rest is kept.
            exiting.Language = " ";
            exiting.Write();
            loaded.Load();
            Assert.Equal(("en", PowerUnits.Ton), (loaded.Language, loaded.CapacityUnit));
        }
        finally
        {
            System.IO.File.Delete(path);
        }
    }

    // The record files' history is saved with the parameters and read back at the next start.
    [Fact]
    public void HistoryWrittenAtExitComesBackAtStart()
    {
        var path = Path.Combine(AppUtils.GetAppLocalDataPath(), AppUtils.GetAppSetting("parameter"));
        var exiting = new ApplicationParameter();
        exiting.Histories.Add(new HistoryEntity { FilePath = "record.ddw", SystemType = SystemType.Indoor });
        try
        {
            exiting.Write();
            var loaded = new ApplicationParameter();
            loaded.Load();

            Assert.Equal(("record.ddw", SystemType.Indoor), (Assert.Single(loaded.Histories).FilePath, loaded.Histories[0].SystemType));
        }
        finally
        {
            System.IO.File.Delete(path);
        }
    }

    // The menu's language choice is kept as the candidate, which App writes at exit as the language
    // of the next start.
    [Fact]
    public void LanguageChosenInTheMenuIsSavedForTheNextStart()
    {
        try
        {
            Preference.SetLanguageCandidate(false);
            Assert.Equal("ja", new ApplicationParameter(DispatchProxy.Create<IParameter, DefaultParameter>()).Language);
        }
        finally
        {
            Preference.SetLanguageCandidate(true);
        }
    }

    public class DefaultParameter : DispatchProxy
    {
        protected override object? Invoke(MethodInfo? method, object?[]? args)
            => method!.ReturnType.IsValueType || method.ReturnType.IsGenericType ? Activator.CreateInstance(method.ReturnType) : null;
    }

    // Sending itself ends in an InformationMessage (MessageBoxImage is a WPF type), so only the
    // checks that enable the send button are followed here.
    [Fact]
    public void RegistrationFormEnablesSendOnlyWhenComplete()
    {
        var form = new WebActivationDialogViewModel();
        foreach (var field in new[] { form.UserRegion, form.UserCountry, form.UserCompany, form.UserFirstName, form.UserLastName, form.UserPhone })
        {
            field.Value = "x";
        }
        form.UserEmail.Value = form.UserConfirmEmail.Value = "user@example.invalid";
        Assert.True(form.CanSaveLicense.Value);

        form.UserConfirmEmail.Value = "other@example.invalid";
        Assert.False(form.CanSaveLicense.Value);
        form.UserConfirmEmail.Value = form.UserEmail.Value;

        form.UserPhone.Value = " ";
        Assert.False(form.CanSaveLicense.Value);
        form.UserPhone.Value = "x";

        // The check FileNameCharValidationRule makes, and the character it names.
        form.UserLastName.Value = "a/b";
        Assert.False(form.CanSaveLicense.Value);
        Assert.True(StringUtils.HasInvalidFileNameChar(form.UserLastName.Value, out var invalid));
        Assert.Equal('/', invalid);
    }
}
