/*
 * Operating modes, with None at zero and the auto variants last.
 */
namespace ServiceToolUart
{
    /// <summary>
    /// 三方弁（運転モード）の列挙
    /// </summary>
    public enum RunningMode
    {
        None,
        Heat,
        Cool,
        Fan,
        Dry,
        AutoHeat,
        AutoCool,
    }
}
