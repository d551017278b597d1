/*
 * Holds one row of a per-unit data table: a title plus text cells for the header unit and four
 * followers. Writing a cell raises that cell's own property change, so a bound grid refreshes only
 * that cell. SetNullData fills a cell with a placeholder instead of a value.
 */
using System.IO.Ports;
using System.Net.Mail;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Infragistics.Controls.Charts;
using Livet;
using Reactive.Bindings;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.Models;
using ServiceToolUart.ViewModels;

namespace ServiceToolUart.Models;
public class OutdoorDataList : NotificationObject
{
    public int RowIndex { get; private set; }
    public string Title { get; private set; }
    public string RowName { get; private set; }

    public string Header { get; set; } 
    public string Follower1 { get; set; } = "";
    public string Follower2 { get; set; } = "";
    public string Follower3 { get; set; } = "";
    public string Follower4 { get; set; } = "";
    public bool RowVisible { get; set; } = true;
    public ReactivePropertySlim<bool> IsTitleRow { get; set; } = new (false);
    
    /// <summary>
    /// Placeholder text for a cell that has no data.
    /// </summary>
    private string nullText = "----";
    
    public OutdoorDataList(int row, string rowName, string title)
    {
        RowIndex = row;
        RowName = rowName;
        Title = title;
    }
    
    public void SetData(string data, int column)
    {
        SetColumnData(data, column);
    }

    public void SetNullData(int column)
    {
        SetColumnData(nullText, column);
    }
    public void SetVisible(bool visible)
    {
        RowVisible = visible;
        RaisePropertyChanged("RowVisible");
    }
    /// <summary>
    /// Columns are 1-based: 1 is Header, and 2 to 5 are Follower1 to Follower4. Any other number
    /// changes nothing and raises no notification.
    /// </summary>
    private void SetColumnData(string data, int column)
    {
        switch(column)
        {
            case 1: Header = data; RaisePropertyChanged("Header"); break;
            case 2: Follower1 = data; RaisePropertyChanged("Follower1"); break;
            case 3: Follower2 = data; RaisePropertyChanged("Follower2"); break;
            case 4: Follower3 = data; RaisePropertyChanged("Follower3"); break;
            case 5: Follower4 = data; RaisePropertyChanged("Follower4"); break;
        }
    }


}
