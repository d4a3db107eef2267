/*
 * Shows the player's red coins against the amount a goods item needs, as text and as a fill bar.
 */
using uframework;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using Torvator;

namespace Telnoza.Game.SDK
{
    [RequireComponent(typeof(ScaleDialogAnimate))]
    public class DlgMoreRedCoinUIController : AnimateDialogController<ScaleDialogAnimate>
    {
        #region implemented abstract members of BaseDialogController
        public override string[] actions { get { return new string[]{ "DlgClose"}; } }

        #endregion
        public GameObject goLihe;

        public GameObject ojRedCoin;

        public Text txtNum;


        public Text txtRedCoinProgress;
       public Text txtNeedCoin;
        public Image imgCoinProgress;
        public void SetData(Goods goods)
        {
            // goLihe is hidden on every call, whether or not goods is set.
            goLihe.SetActive (false);
            if (goods != null) {
                ojRedCoin.SetActive (true);
                txtRedCoinProgress.text = string.Format("{0}/{1}",TSingleton<WithDrawManager>.Instance.info.GetUserCoin(),goods.onePremise.coins);
                // The remainder is the required amount minus the coins held; 300 needed with 120
                // held shows 180. It is not floored at 0, so holding more than needed shows a
                // negative number.
                txtNeedCoin.text = string.Format ("还需要{0}红包币", goods.onePremise.coins - TSingleton<WithDrawManager>.Instance.info.GetUserCoin ());
                // A requirement of 0 fills the bar; otherwise the fill is held divided by
                // required, so 120 of 300 gives 0.4.
                imgCoinProgress.fillAmount = goods.onePremise.coins == 0 ? 1f : TSingleton<WithDrawManager>.Instance.info.GetUserCoin() * 1f / goods.onePremise.coins;
                txtNum.text = goods.name;
            } else {
                ojRedCoin.SetActive (false);
            }
        }
    }
}
