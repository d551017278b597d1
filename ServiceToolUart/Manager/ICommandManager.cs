/*
 * Declares how command entities are loaded from the default definition file and then looked up,
 * either by keyword or by a predicate.
 */
namespace ServiceToolUart.Manager
{
    public interface ICommandManager
    {
        /// <summary>
        /// コマンドエンティティを取得。取得できない場合はnullを返す
        /// </summary>
        /// <param name="type">コマンドエンティティを識別するkeyword</param>
        ServiceToolUart.Entity.CommandEntity GetCommand(string type);
        ServiceToolUart.Entity.CommandEntity GetCommand(Predicate<ServiceToolUart.Entity.CommandEntity> predicate);
        /// <summary>
        /// 既定のコマンド定義ファイルを読み込む
        /// </summary>
        void Load();
    }
}
