using System.ComponentModel;
using System.Xml.Serialization;
using System;
using System.Linq;

namespace ServiceToolUart.Entity
{
    /// <summary>
    /// 画像データの加算値
    /// </summary>
    public sealed class MotionImageInflate : ImageInflate
    {
        /// <summary>
        /// キー
        /// </summary>
        public string Key { get; set; } = string.Empty;

        /// <summary>
        /// <see cref="ServiceToolUart.Entity.MotionImageInflate"/> class のインスタンスを初期化
        /// </summary>
        public MotionImageInflate() : base(){}

        /// <summary>
        /// 変換後の値を取得
        /// </summary>
        /// <returns>変換された値</returns>
        public ImageInflate GetImageInflate()
        {
            // Key is not carried over. The result is a plain ImageInflate holding Count and the
            // five step values.
            return new ImageInflate()
            {
                Count = this.Count, //定義されている個数分移動する（0-Count or Count-0)
                KeyStep = this.KeyStep,//画像を参照するキーの増減値
                OrderStep = this.OrderStep,//画像を描写する順位の増減値
                PathStep = this.PathStep,//画像のパスの増減値
                LeftStep = this.LeftStep,//画像を出力する左位置の増減値
                TopStep = this.TopStep,//画像を出力する上位置の増減値
            };
        }
    }

    /// <summary>
    /// 表示データの加算値
    /// </summary>
    public sealed class MotionDesignInflate : DesignInflate
    {
        /// <summary>
        /// キー
        /// </summary>
        [DefaultValue(typeof(string), "")]
        public string Key { get; set; } = string.Empty;

        /// <summary>
        /// <see cref="ServiceToolUart.Entity.MotionDesignInflate"/> class のインスタンスを初期化
        /// </summary>
        public MotionDesignInflate() : base(){}

        /// <summary>
        /// 変換後の値を取得
        /// </summary>
        /// <returns>変換された値</returns>
        public DesignInflate GetDesignInflate()
        {
            // Key is not carried over. Only Count, KeyStep, LeftStep and TopStep are copied into
            // the plain DesignInflate.
            return new DesignInflate()
            {
                Count = this.Count, //定義されている個数分移動する（0-Count or Count-0)
                KeyStep = this.KeyStep, //表示内容をここで指定したタイミングで切り替える
                LeftStep = this.LeftStep, //表示位置の増減値
                TopStep = this.TopStep, //表示位置の増減値
            };
        }
    }
}
