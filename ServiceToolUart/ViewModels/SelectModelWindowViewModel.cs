/*
 * Lets the user pick a model from a list that is read once at construction and split into three
 * columns. It then applies the chosen indoor equipment's system unit, serial settings and record
 * file version to the shared IParameter, and reports the outcome in Response.
 */
using System.Collections.Generic;
using System.Linq;
using Livet;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.Manager;
using Unity;

namespace ServiceToolUart.ViewModels
{
    public sealed class SelectModelWindowViewModel : ViewModel
    {
        public List<SelectModelEntry> LeftLineModels { get; set; } = [];
        public List<SelectModelEntry> CenterLineModels { get; set; } = [];
        public List<SelectModelEntry> RightLineModels { get; set; } = [];
        public bool Response;
        [Dependency]
        public Models.IParameter Parameter { get; set; }
        public bool Header2TitleVisible { get; }

        /// <summary>
        /// A read failure is reported and leaves all three columns empty, so Header2TitleVisible
        /// stays false.
        /// </summary>
        public SelectModelWindowViewModel()
        {
            try
            {
                var models = new SelectModelManager().Read();
                LeftLineModels = models.GetColumList(0);
                CenterLineModels = models.GetColumList(1);
                RightLineModels = models.GetColumList(2);
                Header2TitleVisible = CenterLineModels.Count > 0;
            }
            catch (System.Exception e) { this.RaiseExceptionMessage(e, nameof(Properties.Resources.InformationMessage)); }
        }
        public void Initialize()
        {
            Parameter.SystemUnit ??= new();
        }
        /// <summary>
        /// A non-numeric number, no matching indoor equipment or equipment of another type throws,
        /// is reported and sets Response to false. Any setting applied before the failure stays
        /// applied.
        /// </summary>
        public void SelectedModel(string no)
        {
            try
            {
                int targetNo = System.Convert.ToInt32(no);
                var target = Parameter.GetConnectableEquipments(EquipmentType.Indoor).First(x => x.No == targetNo);
                var systemUnit = new SystemUnitEntity(target.No, target.Type, true);
                Parameter.ChangeSystemUnit(systemUnit);

                var equipment = (ConnectableEquipmentEntity)target;
                Parameter.SerialSetting.Value.BaudRate = equipment.BaudRate;
                Parameter.SerialSetting.Value.DataBits = equipment.DataBits;
                Parameter.SerialSetting.Value.Parity = equipment.Parity;
                Parameter.SerialSetting.Value.CommunicationFormat = equipment.Format;
                Parameter.RecordSetting.Value.FileVersion = equipment.FileVersion;
                Response = true;
            }
            catch (System.Exception e) { this.RaiseExceptionMessage(e, nameof(Properties.Resources.InformationMessage)); Response = false; }
        }
    }
}
