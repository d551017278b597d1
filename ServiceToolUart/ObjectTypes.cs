namespace ServiceToolUart
{
    /// <summary>
    /// 基本図形オブジェクトの列挙子
    /// </summary>
    public enum ObjectTypes
    {
        Container,      // コンテナ(枠)
        Line,           // 線分
        Rectangle,      // 四角形
        RoundRect,      // 角丸四角形
        Ellipse,        // 楕円
        Arc,            // 円弧
        Pie,            // 扇形
        Chord,          // コード
        Polyline,       // 折れ線
        Polygon,        // 多角形
        Text,           // テキスト
        Bitmap,         // ビットマップ（暫定）
        Image,          // イメージ
        Picture,        // メタファイル
        Bezier,         // ベジェ曲線
        PolyPolygon,    // 複合多角形
        SolidPicture,   // 短形内表示
        /// <summary>
        /// SolidPicture is 16; 17, 18 and 20 are skipped.
        /// </summary>
        FloodFill = 19, // 領域塗潰し
        Link = 21,
        /// <summary>
        /// DimLine is 22 and PolyLink 23; 24 to 29 are unused.
        /// </summary>
        DimLine,
        PolyLink,
        Triangle = 30,  // 三角形
        Diamond = 31,   // 菱形
        Pentagon = 32,  // 五角形
        Star = 33,      // 星形
        Hexagon = 34,   // 六角形
        Octagon = 35,   // 八角形
        Label = Text,
    }
}
