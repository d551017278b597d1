/*
 * Turns a set of indication adapters into five bindable system-summary values: connection state,
 * outdoor unit count, outdoor and indoor total HP text, and line address. The constructor picks,
 * for each value, the first adapter whose name matches a keyword. It subscribes to that adapter's
 * ValueText and converts each incoming string into the matching ReactivePropertySlim. All
 * subscriptions are collected in one CompositeDisposable.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Threading;

using Livet;

using Reactive.Bindings;
using Reactive.Bindings.Extensions;


namespace ServiceToolUart.Models
{
    public sealed class SystemOverviewCommon : NotificationObject
    {
        #region private Member

        /// <summary>
        /// Copied to an array once, so the five keyword searches below run over the same snapshot
        /// even if the source sequence is lazy.
        /// </summary>
        private readonly IndicationAdapter[] _indications;
        /// <summary>
        /// Holds every ValueText subscription made in the constructor, so they can all be released
        /// together.
        /// </summary>
        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        #endregion

        #region public Property

        public ReactivePropertySlim<bool> Connected { get; private set; } = new ReactivePropertySlim<bool>(false);
        public ReactivePropertySlim<int> OutdoorCount { get; private set; } = new ReactivePropertySlim<int>(0);
        /// <summary>
        /// Stays null until a matching indication emits a value; the text is passed through as
        /// received, without parsing.
        /// </summary>
        public ReactivePropertySlim<string> OutdoorTotalHP { get; private set; } = new ReactivePropertySlim<string>();
        public ReactivePropertySlim<int> LineAddress { get; private set; } = new ReactivePropertySlim<int>(0);
        public ReactivePropertySlim<string> IndoorTotalHP { get; private set; } = new ReactivePropertySlim<string>();

        #endregion

        #region Constructor

        /// <summary>
        /// Each lookup takes only the first adapter for its keyword; later adapters with the same
        /// keyword are ignored.
        /// </summary>
        public SystemOverviewCommon(IEnumerable<IndicationAdapter> items)
        {
            _indications = items.ToArray();

            //１件目にConnected文字が含まれる指示コード
            var indicationConnected = _indications.FirstOrDefault(x => x.IsNameKeyword("Connected"));
            // When no adapter matches, Connected keeps its initial false; each later block
            // likewise leaves its property at its initial value.
            if (indicationConnected != null)
            {
                indicationConnected.ValueText
                    .Subscribe((x) =>
                    {
                        int val;
                        // A failed parse leaves val at 0, so text such as "abc" or an empty string
                        // reads as disconnected.
                        int.TryParse(x, out val);
                        // Any nonzero value counts as connected, for example "2" gives 2, which
                        // becomes true.
                        Connected.Value = Convert.ToBoolean(val);
                    })
                    .AddTo(_disposables);
            }

            //１件目にOutdoorCount文字が含まれる指示コード
            var indicationOutdoorCount = _indications.FirstOrDefault(x => x.IsNameKeyword("OutdoorCount"));
            if (indicationOutdoorCount != null)
            {
                indicationOutdoorCount.ValueText
                    .Subscribe((x) =>
                    {
                        int val;
                        int.TryParse(x, out val);
                        // Unparseable text sets the count to 0, the same as a real report of zero
                        // outdoor units.
                        OutdoorCount.Value = val;
                    })
                    .AddTo(_disposables);
            }

            //１件目にOutdoorTotalHP文字が含まれる指示コード
            var indicationTotalHP = _indications.FirstOrDefault(x => x.IsNameKeyword("OutdoorTotalHP"));
            if (indicationTotalHP != null)
            {
                indicationTotalHP.ValueText
                    .Subscribe((x) =>
                    {
                        OutdoorTotalHP.Value = x;
                    })
                    .AddTo(_disposables);
            }

            //１件目にLineAddress文字が含まれる指示コード
            var indicationLineAddress = _indications.FirstOrDefault(x => x.IsNameKeyword("LineAddress"));
            if (indicationLineAddress != null)
            {
                indicationLineAddress.ValueText
                    .Subscribe((x) =>
                    {
                        int val;
                        int.TryParse(x, out val);
                        // A parse failure gives line address 0, which is the same as address 0
                        // itself.
                        LineAddress.Value = val;
                    })
                    .AddTo(_disposables);
            }

            //１件目にIndoorTotalHP文字が含まれる指示コード
            var indicationIndoorTotalHP = _indications.FirstOrDefault(x => x.IsNameKeyword("IndoorTotalHP"));
            if (indicationIndoorTotalHP != null)
            {
                indicationIndoorTotalHP.ValueText
                    .Subscribe((x) =>
                    {
                        IndoorTotalHP.Value = x;
                    })
                    .AddTo(_disposables);
            }
        }

        #endregion
    }
}
