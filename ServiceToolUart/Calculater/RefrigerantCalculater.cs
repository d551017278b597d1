/*
 * Computes refrigerant charge figures from a shared unit status and a defaults entity, which is
 * either loaded through DefaultsManager for a system type or passed in. Instance hands out one
 * process-wide object: the first call builds it, and later calls only replace the unit status and,
 * in the defaults overload, the defaults. Volumes are summed per connected outdoor unit from
 * lookup tables in the defaults. The revise coefficient comes either from a manual value or from
 * the fresh-air share of indoor horsepower. The hard-flow and over-filling checks compare unit PMV
 * angles with thresholds from the defaults.
 */
using ServiceToolUart.Entity;
using ServiceToolUart.Manager;

namespace ServiceToolUart.Calculater
{
    /// <summary>
    /// 冷媒封入量算出クラスです。
    /// </summary>
    public class RefrigerantCalculater : AbstractCalculater
    {
        /// <summary>
        /// The one instance returned by both Instance overloads; whichever overload runs first
        /// decides which constructor builds it.
        /// </summary>
        static RefrigerantCalculater? _instance;
        public DefaultsEntity Defaults { get; private set; }

        private RefrigerantCalculater(int systemType, UnitStatusEntity unitStatus) : base(systemType, unitStatus)
        {
            // Defaults are looked up for this system type from what DefaultsManager reads, once,
            // at construction.
            var manager = new DefaultsManager();
            Defaults = manager.Read().GetDefault(systemType);
        }
        private RefrigerantCalculater(DefaultsEntity defaults, UnitStatusEntity unitStatus) : base(defaults.SystemType, unitStatus)
        {
            Defaults = defaults;
        }

        /// <summary>
        /// The systemType argument only matters on the first call; afterward the existing Defaults
        /// and SystemType are kept and only the new unit status is swapped in.
        /// </summary>
        public static RefrigerantCalculater Instance(int systemType, UnitStatusEntity unitStatus)
        {
            if (_instance == null)
            {
                _instance = new RefrigerantCalculater(systemType, unitStatus);
            }
            else
            {
                _instance.SetUnitStatus(unitStatus);
            }

            return _instance;
        }

        /// <summary>
        /// Replaces Defaults on every later call, but SystemType keeps the value from the first
        /// construction, so it can differ from defaults.SystemType afterward.
        /// </summary>
        public static RefrigerantCalculater Instance(DefaultsEntity defaults, UnitStatusEntity unitStatus)
        {
            if (_instance == null)
            {
                _instance = new RefrigerantCalculater(defaults, unitStatus);
            }
            else
            {
                _instance.Defaults = defaults;
                _instance.SetUnitStatus(unitStatus);
            }

            return _instance;

        }

        /// <summary>
        /// 出荷封入量を算出します。
        /// </summary>
        /// <param name="horsepower">馬力</param>
        /// <param name="horsepowerUnit">馬力値の単位</param>
        /// <returns>出荷封入量</returns>
        public double GetShippedVolume(double horsepower, PowerUnits horsepowerUnit)
        {
            return Defaults.Shipped.GetVolume(horsepower, horsepowerUnit);
        }

        /// <summary>
        /// 台数分の出荷封入量を算出します。
        /// </summary>
        /// <param name="horsepowerUnit"></param>
        /// <returns></returns>
        public double GetTotalShippedVolume(PowerUnits horsepowerUnit)
        {
            // With no connected outdoor units the total is 0.
            var count = 0d;
            foreach (var outdoor in UnitStatus.GetConnectedOutdoors())
            {
                count += GetShippedVolume(outdoor.Horsepower, horsepowerUnit);
            }
            return count;
        }

        /// <summary>
        /// 室外ユニット合計馬力の補正を算出
        /// </summary>
        /// <param name="horsepowerUnit">馬力値の単位</param>
        /// <returns></returns>
        private double GetOutdoorCompensation(PowerUnits horsepowerUnit)
        {
            // Compensation is looked up once from the summed outdoor horsepower and the outdoor
            // count, not per unit.
            return Defaults.Compensation.GetVolume(UnitStatus.GetOutdoorTotalHorsepower(), horsepowerUnit, UnitStatus.OutdoorCount);
        }

        /// <summary>
        /// 出荷封入量の再補正量を算出します。
        /// </summary>
        /// <param name="horsepowerUnit">馬力値の単位</param>
        /// <returns>出荷封入量の再補正量</returns>
        public double GetReviseRefrigerant(PowerUnits horsepowerUnit)
        {
            // 台数分の出荷封入量 + 室外ユニット合計馬力の補正量
            return GetTotalShippedVolume(horsepowerUnit) + GetOutdoorCompensation(horsepowerUnit);
        }

        /// <summary>
        /// 再補正係数を算出します。
        /// </summary>
        /// <returns>再補正係数</returns>
        public double GetReviseCoefficient()
        {
            // 再補正手動入力が有効の場合は、定数値を使います。
            if (UnitStatus.Refrigerant.IsUseRevise)
            {
                // A manual coefficient bypasses the ratio and ReviseEquation entirely.
                return UnitStatus.Refrigerant.ReviseCoefficient;
            }

            // 再補正手動入力が無効の場合は、換気室内機比率から算出
            var ratio = GetIndoorFreshAirRatio();
            // A zero ratio, including the case with no indoor horsepower, gives 0 without
            // consulting ReviseEquation.
            if (ratio == 0)
            {
                return 0;
            }
            return Defaults.ReviseEquation.GetValue(ratio);
        }

        /// <summary>
        /// 液面高さを算出します。
        /// </summary>
        /// <returns>液面高さ</returns>
        public double GetLevel()
        {
            // 液面高さ - 追込冷媒充填 + 再補正係数
            return UnitStatus.Refrigerant.LiquidLevel - UnitStatus.Refrigerant.ShortageRate + GetReviseCoefficient();
        }

        /// <summary>
        /// 仮液面高さを算出します。
        /// </summary>
        /// <returns>仮液面高さ</returns>
        public double GetTemporatyLevel()
        {
            // 液面高さ + 再補正係数
            return UnitStatus.Refrigerant.LiquidLevel + GetReviseCoefficient();
        }

        /// <summary>
        /// 換気室内機比率を算出します。
        /// </summary>
        /// <returns>室外ユニット単体時は0、それ以外は再「換気対応室内ユニット馬力値の合計/室内ユニット馬力値の合計」に基づいて算出した比率</returns>
        public double GetIndoorFreshAirRatio()
        {
            // 室内機馬力比
            var totalHorsePower = GetIndoorTotalHorsePower();
            // Guards the division: with no indoor horsepower the ratio is 0, which
            // GetReviseCoefficient then maps to a coefficient of 0.
            if (totalHorsePower == 0) return 0;

            // Example: 2.0 fresh-air horsepower out of 8.0 total gives 0.25.
            return GetIndoorFreshAirHorsePower() / totalHorsePower;
        }

        /// <summary>
        /// 換気/熱交換器対応室内機の馬力の合計を算出する
        /// </summary>
        /// <returns></returns>
        private double GetIndoorFreshAirHorsePower()
        {
            double id = 0;
            // Only connected indoors are summed, and a type found in both FreshAirTypeCode and
            // ExchangeTypeCode is still counted once.
            foreach (var indoor in UnitStatus.GetConnectedIndoors())
            {
                // 換気機または全熱交換器が含まれた値だったら再「換気対応室内機馬力値」を足し合わせる
                if (Defaults.FreshAirTypeCode.Contains(indoor.Type) || Defaults.ExchangeTypeCode.Contains(indoor.Type))
                    id += indoor.Horsepower;
            }
            return id;
        }

        /// <summary>
        /// 室内機馬力値の合計
        /// </summary>
        /// <returns></returns>
        private double GetIndoorTotalHorsePower()
        {
            return UnitStatus.GetIndoorTotalHorsepower();
        }

        /// <summary>
        /// 室外機の封入量A（クランクケース）
        /// 合計の液面高さがAの範囲内にある場合、最初にチャージする量
        /// </summary>
        /// <param name="horsepowerUnit"></param>
        /// <returns></returns>
        public double GetVolumeA(PowerUnits horsepowerUnit)
        {
            var sum = 0d;
            foreach (var outdoor in UnitStatus.GetConnectedOutdoors())
            {
                // Key "A" with the unit's horsepower and the single-outdoor flag selects each
                // unit's amount; the amounts are summed over connected outdoor units.
                sum += Defaults.Shortage.GetVolume("A", outdoor.Horsepower, horsepowerUnit, UnitStatus.IsSingle);
            }
            return sum;
        }

        /// <summary>
        /// 室外機の封入量B（サイトグラスを基準に液面高さ別のチャージ量のうち、B+Cで55㎜に相当する量）
        /// 合計の液面高さがBの範囲内にある場合、最初にチャージする量
        /// </summary>
        /// <param name="horsepowerUnit"></param>
        /// <returns></returns>
        public double GetVolumeB(PowerUnits horsepowerUnit)
        {
            var sum = 0d;
            foreach (var outdoor in UnitStatus.GetConnectedOutdoors())
            {
                // The B key carries the refrigerant ResultNo, so ResultNo 2 looks up "B2".
                sum += Defaults.Shortage.GetVolume($"B{UnitStatus.Refrigerant.ResultNo}", outdoor.Horsepower, horsepowerUnit, UnitStatus.IsSingle);
            }
            return sum;
        }

        /// <summary>
        /// 室外機の封入量C（配管便覧より逆算し、電算を考慮した値・サイトグラスを基準に液面高さ別のチャージ量のうち、B（55㎜）+Cに相当する量）
        /// </summary>
        /// <param name="horsepowerUnit"></param>
        /// <returns></returns>
        public double GetVolumeC(PowerUnits horsepowerUnit)
        {
            double sum = 0d;
            foreach (var outdoor in UnitStatus.GetConnectedOutdoors())
            {
                sum += Defaults.Shortage.GetVolume("C", outdoor.Horsepower, horsepowerUnit, UnitStatus.IsSingle);
            }

            var revise = GetReviseCoefficient();
            // rate is the shortage rate minus the revise coefficient, used as a percentage; a
            // negative result becomes 1, while exactly 0 stays 0.
            var rate = (UnitStatus.Refrigerant.ShortageRate - revise);
            if (rate < 0)
            {
                rate = 1;
            }
            // Example: shipped plus compensation 30 with rate 3 adds 30 × 3 / 100 = 0.9; with
            // ShortageRate 1 and revise 2 the rate becomes 1 and adds 0.3.
            sum += (GetTotalShippedVolume(horsepowerUnit) + GetOutdoorCompensation(horsepowerUnit)) * rate / 100;

            return sum;
        }

        /// <summary>
        /// 室外機の封入量D（サイトグラスを基準に液面高さ別のチャージ量のうち、B（55㎜）+Cの残り量）
        /// 合計の液面高さがDの範囲内にある場合、最初にチャージする量
        /// </summary>
        /// <param name="horsepowerUnit"></param>
        /// <returns></returns>
        public double GetVolumeD(PowerUnits horsepowerUnit)
        {
            var sum = 0d;
            foreach (var outdoor in UnitStatus.GetConnectedOutdoors())
            {
                sum += Defaults.Shortage.GetVolume("D", outdoor.Horsepower, horsepowerUnit, UnitStatus.IsSingle);
            }

            var revise = GetReviseCoefficient();
            var rate = (UnitStatus.Refrigerant.ShortageRate - revise);
            if (rate < 0)
            {
                rate = 1;
            }
            // Same as C except the refrigerant's Additional amount joins the base before the
            // percentage, e.g. (30 + 10) × 3 / 100 = 1.2.
            sum += (GetTotalShippedVolume(horsepowerUnit) + GetOutdoorCompensation(horsepowerUnit) + UnitStatus.Refrigerant.Additional) * rate / 100;

            return sum;
        }

        /// <summary>
        /// ハードフローかどうかを判定します。
        /// </summary>
        /// <returns></returns>
        public bool CheckHardFlow()
        {
            // 室内機が該当する値を超えていた場合、室外機の判定に移る
            bool firstCheck = false;

            // Stops at the first connected indoor at or above IndoorHardFlowAngle; with no
            // connected indoors the check fails at once.
            foreach (var indoor in UnitStatus.GetConnectedIndoors())
            {
                if (indoor.PmvAngle >= Defaults.IndoorHardFlowAngle)
                {
                    firstCheck = true;
                    break;
                }
            }

            if (!firstCheck)
            {
                return false;
            }

            // Reached only after an indoor passed, so the first connected outdoor at or above
            // OutdoorHardFlowAngle makes the result true.
            foreach (var outdoor in UnitStatus.GetConnectedOutdoors())
            {
                if (outdoor.PmvAngle >= Defaults.OutdoorHardFlowAngle)
                {
                    if (firstCheck) return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 2002が過充判定となるかどうか。
        /// </summary>
        public bool CheckOverFilling()
        {
            double PmvAngle = 0d;
            // Only connected indoors that are running in heat mode add their angle.
            foreach (var indoor in UnitStatus.GetConnectedIndoors())
            {
                if (IsOverFilling(indoor))
                {
                    PmvAngle += indoor.PmvAngle;
                }
            }
            // The divisor is IndoorCount, so units that fail the test still lower the average:
            // angles 300 and 200 with IndoorCount 4 give 125, which is then compared with
            // IndoorHardFlowAngle.
            return PmvAngle / UnitStatus.IndoorCount >= Defaults.IndoorHardFlowAngle;
        }

        private bool IsOverFilling(IndoorStatusEntity indoor)
        {
            // Drive must be 1 and the mode must equal HeatModeName ignoring case under the
            // invariant culture, so "heat" and "HEAT" both match.
            return indoor.Drive == 1 && string.Equals(indoor.OperationMode, Defaults.HeatModeName, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
