/*
 * Holds the port chosen in the serial settings dialog and maps port numbers to positions in the
 * port list, which is read once when the dialog model is created.
 */
using System.Collections.Generic;
using Livet;
using Reactive.Bindings;
using ServiceToolUart.Common.Utils;

namespace ServiceToolUart.ViewModels
{
    public class SerialSettingDialogViewModel : ViewModel
    {
        public ReactiveProperty<int> PortNoIndex { get; set; } = new(-1);
        public ReactiveProperty<Cycle> UpdateCycle { get; set; } = new(Cycle.OneDay);
        public KeyValuePair<int, string>[] PortsDataSource { get; } = SerialUtils.GetPortsWithDeviceName();

        /// <summary>
        /// Moves PortNoIndex to the matching list entry; -1 or a number that is not in the list
        /// leaves the index unchanged.
        /// </summary>
        public int PortNo
        {
            get => portno;
            set
            {
                portno = value;
                if (value != -1)
                    for (int i = 0; i < PortsDataSource.Length; i++)
                        if (PortsDataSource[i].Key == PortNo) { PortNoIndex.Value = i; }
            }
        }
        public ReactiveProperty<KeyValuePair<int, string>[]> SelectPortNo { get; set; }
        public KeyValuePair<int, string> Response { get; set; }
        private int portno = -1;

        public SerialSettingDialogViewModel() { }

        /// <summary>
        /// A negative index means nothing is selected, so the previous Response is kept.
        /// </summary>
        public void SetPortSetting(int index)
        {
            if (index >= 0)
                Response = PortsDataSource[index];
        }
    }
}
