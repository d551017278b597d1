/*
 * Holds descriptive text for one file, with its size and dates kept as strings rather than numbers
 * or dates.
 */
namespace ServiceToolUart.Models
{
	public class FileInformation
	{
        public string FilePath { get; set; } //ファイルパスの格納先
        public string FileName { get; set; } //ファイル名の格納先
		public string Size { get; set; }     //ファイルサイズの格納先
		public string UpdateDate { get; set; } //更新日時の格納先
		public string StartDate { get; set; }  //開始日時の格納先
		public string FinalDate { get; set; }  //終了日時の格納先
	}
}
