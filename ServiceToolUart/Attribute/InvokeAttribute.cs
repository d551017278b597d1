/*
 * Declares a method attribute that carries one identifier string, set once in the constructor and
 * readable afterward.
 */
namespace ServiceToolUart.Attribute
{
    /// <summary>
    /// モードスイッチ押下時に実行するメソッドに付与する属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class InvokeAttribute : System.Attribute
    {
        /// <summary>識別子</summary>
        public string Identifier { get; }

        public InvokeAttribute(string identifier)
        {
            Identifier = identifier;
        }
    }
}
