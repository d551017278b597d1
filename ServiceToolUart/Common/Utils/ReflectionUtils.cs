namespace ServiceToolUart.Common.Utils;

/// <summary>
/// リフレクションに関するユーティリティ クラスです。
/// </summary>
public class ReflectionUtils
{
    /// <summary>
    /// 継承チェック
    /// </summary>
    /// <param name="type">型情報</param>
    /// <param name="fullName">完全名</param>
    /// <returns>結果OK:継承している/NG:継承していない</returns>
    public static bool IsInherited(Type? type, string fullName)
    {
        // Walks the base-type chain using FullName. Interfaces are never matched, and a null type
        // gives false.
        while (type != null)
        {
            if (string.Equals(type.FullName, fullName))
                return true;
            type = type.BaseType;
        }
        return false;
    }

    /// <summary>
    /// 指定したオブジェクトに対して、メソッドを実行
    /// </summary>
    /// <param name="name">メソッド名</param>
    /// <param name="value">指定オブジェクト</param>
    /// <param name="parameters">パラメータ名</param>
    /// <returns>メソッド実行結果を格納するオブジェクト</returns>
    public static object? InvokeMethod(string name, object value, object[]? parameters)
    {
        // Finds only non-public instance methods; a public or static method gives null, and the
        // call then quietly returns null. Overloads with the same name cause an
        // AmbiguousMatchException.
        var method = value.GetType().GetMethod(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        return method?.Invoke(value, parameters);
    }

    /// <summary>
    /// プロパティ名を指定してプロパティの値を取得
    /// </summary>
    /// <param name="name">プロパティ名</param>
    /// <param name="obj">指定オブジェクト</param>
    /// <returns>プロパティの値</returns>
    public static object? GetPropertyValue(string name, object obj)
    {
        var property = obj.GetType().GetProperty(name) ?? throw new ArgumentException($"プロパティが見つかりませんでした。type = {obj.GetType()} name = {name}");
        var value = property.GetValue(obj, null);

        // 列挙体が値指定された場合には値に変換してから処理する。
        return value is Enum ? Convert.ToInt32(value) : value;
    }

    /// <summary>
    /// プロパティ名を指定してプロパティの値を設定
    /// </summary>
    /// <param name="name">プロパティ名</param>
    /// <param name="obj">指定オブジェクト</param>
    /// <param name="value">設定値</param>
    public static void SetPropertyValue(string name, object obj, object? value)
    {
        if (obj == null) throw new ArgumentNullException("オブジェクト参照が存在しません。: obj");
        var property = obj.GetType().GetProperty(name) ?? throw new ArgumentException($"プロパティが見つかりませんでした。type = {obj.GetType()} name = {name}");

        property.SetValue(obj, value, null);
    }

    /// <summary>
    /// 指定されたアセンブリ文字列から動的に型を生成し、名前指定してオブジェクトを返す
    /// </summary>
    /// <param name="assemblyString">アセンブリ文字列</param>
    /// <param name="name">生成オブジェクト名</param>
    /// <returns>オブジェクト</returns>
    public static object? CreateInstance(string assemblyString, string name) => CreateInstance(assemblyString, name, null);

    /// <summary>
    /// 指定されたアセンブリ文字列から動的に型を生成し、名前指定してオブジェクトを返す
    /// </summary>
    /// <param name="assemblyString">アセンブリ文字列</param>
    /// <param name="name">生成オブジェクト名</param>
    /// <param name="args">引数</param>
    /// <returns>オブジェクト</returns>
    public static object? CreateInstance(string assemblyString, string name, params object?[]? args) =>
        Activator.CreateInstance(System.Reflection.Assembly.Load(assemblyString).GetType(name)!, args);
}
