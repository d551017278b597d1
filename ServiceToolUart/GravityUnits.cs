namespace ServiceToolUart
{
    /// <summary>
    /// Kg is zero, so unset weight units default to kg f.
    /// </summary>
    public enum GravityUnits 
    {
        Kg,     // kg f(キログラム重)
        Lbs,    // lbs(ポンド)
    }
}
