/*
 * Turns a bounty jackpot appearance's winner frames into editable tier ranges, one item per frame,
 * each with an image editor. A range starts at its frame's tier and ends one below the next
 * frame's tier, and the last range has no upper end. Reading Frame writes the edited range start
 * back into the WinnerFrame instance passed in, so Winners yields those same objects updated in
 * place.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic.LinkedRanges;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges;
using Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges.MinInfinity;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty.View {
    public class WinnerFrameViewModel : LinkedRangeItemViewModel {
        private readonly WinnerFrame frame;

        public WinnerFrameViewModel(WinnerFrame frame, decimal? rangeTo, WebDocPageUrl url) {
            this.frame = frame;
            // A null rangeTo leaves the range open at the top.
            Range = new LinkedRange(frame.Tier, rangeTo);
            ImageViewModel = new IconViewModel(frame.Image, url.Value) {
                PreviewSize = new System.Drawing.Size(208, 208),
                AllowedSize = frame.ImageSize
            };
        }
        
        public WinnerFrame Frame {
            get {
                // The cast to int truncates any fractional From. The assignment changes the frame
                // object itself, so the change is seen by anything else that holds it.
                if (Range != null) {
                    frame.Tier = (int)Range.From;
                }
                return frame;
            }
        }

        public IconViewModel ImageViewModel { get; }
    }

    public class WinnersViewModel : MinInfinityLinkedRangesViewModel<WinnerFrameViewModel> {
        private readonly BountyJackpotAppearance appearance;
        private readonly WebDocPageUrl url;

        public WinnersViewModel(BountyJackpotAppearance appearance, WebDocPageUrl url) : base(1, 0) {
            this.appearance = appearance;
            this.url = url;
            var winners = appearance.Winners;
            var count = winners.Count;
            var items = new List<WinnerFrameViewModel>();
            for (int i = 0; i < count; i++) {
                // For example, tiers 1, 5 and 10 give the ranges 1–4, 5–9 and 10 upward.
                var rangeTo = i + 1 >= count ? null : (decimal?)(winners[i + 1].Tier - 1);
                items.Add(new WinnerFrameViewModel(winners[i], rangeTo, url));
            }
            AddItems(items);
        }
        
        public IEnumerable<WinnerFrame> Winners =>
            Items.Select(item => item.Frame);
        
        /// <summary>
        /// New rows start at tier 2 with the default WinnerFrame2 image and no upper bound. Callers
        /// see them only through Winners, which reads Items rather than appearance.Winners.
        /// </summary>
        protected override WinnerFrameViewModel CreateItem() =>
            new WinnerFrameViewModel(
                new WinnerFrame(2, appearance.Default.WinnerFrame2, appearance.Default),
                null,
                url
            );
    }
}
