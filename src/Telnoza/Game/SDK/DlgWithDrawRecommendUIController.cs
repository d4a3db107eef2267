/*
 * View for the withdraw guide dialog. It can replace its title and button text, and it shows a
 * native ad under its own ad name once the enter animation ends.
 */
using uframework;
using UnityEngine;
using UnityEngine.UI;

namespace Telnoza.Game.SDK
{
    [RequireComponent(typeof(ScaleDialogAnimate))]
    public class DlgWithDrawRecommendUIController : BaseMistouchNativeAdDlgController<ScaleDialogAnimate>
    {
        public override string[] actions => new string[] {
            "DlgClose",
        };

        public Text txtTitle;
        public Text txtBtn;

        /// <summary>
        /// An empty or null title leaves both the prefab title and the prefab button text
        /// unchanged.
        /// </summary>
        public void SetData(string title = "")
        {
            if (!string.IsNullOrEmpty(title))
            {
                this.txtTitle.text = title;
                txtBtn.text = "去查看";
            }
        }

        protected override void OnEnterAnimComplete()
        {
            base.OnEnterAnimComplete();
            // The ad is shown only after the scale-in animation finishes.
            ShowNativeAd(true);
        }
        public override string GetNativeAdName()
        {
            return "AdWithDrawRecommend";
        }
        public override float GetChangeY()
        {
            return 72f;
        }
    }
}
