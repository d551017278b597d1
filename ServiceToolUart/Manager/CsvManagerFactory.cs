/*
 * Builds the CSV manager for a CsvType and wires the shared synchronizing object and output range
 * factory into whichever kind it creates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ServiceToolUart.Controller;
using ServiceToolUart.Entity;
using ServiceToolUart.Ranges;

namespace ServiceToolUart.Manager
{
    public class CsvManagerFactory
    {
        public static ICsvManager Create(CsvType type, IProtocolAnalyzer analyzer, IEnumerable<IndicationItem> indicationCollection, ISynchronizeInvoke synchronizingObject, Action<IProtocolAnalyzer> setStatusAction, IOutputRangeFactory outputRangeFactory, double minimumIntervalSeconds)
        {
            ICsvManager manager;
            switch (type)
            {
                case CsvType.Normal:
                    manager = new CsvManager()
                    {
                        Analyzer = analyzer,
                        IndicationCollection = indicationCollection,
                        SynchronizingObject = synchronizingObject,
                        SetStatusAction = setStatusAction,
                        OutputRangeFactory = outputRangeFactory,
                        MinimumIntervalSeconds = minimumIntervalSeconds,
                    };
                    break;
                // The raw manager receives only the synchronizing object and range factory; the
                // analyzer, indications, status action and interval arguments are not used for it.
                case CsvType.Raw:
                    manager = new RawDataCsvManager()
                    {
                        SynchronizingObject = synchronizingObject,
                        OutputRangeFactory = outputRangeFactory
                    };
                    break;
                // Any other CsvType value throws ArgumentException naming the type parameter.
                default:
                    throw new ArgumentException("対応する CSV 出力マネージャーを生成できません。", nameof(type));
            }

            return manager;
        }
    }
}
