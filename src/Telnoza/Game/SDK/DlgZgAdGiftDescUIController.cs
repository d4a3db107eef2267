/*
 * Animates the description popup. SetData hides the title, the description text and both buttons,
 * clears the get button's listeners and starts ShowAnim. ShowAnim fades in the title at 0.7s and
 * the description at 1.3s, then shows both buttons at 1.4s. The get button fires "DlgClose".
 */
using System.Collections;
using Torvator;
using uframework;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Telnoza.Game.SDK
{
    [RequireComponent(typeof(ScaleDialogAnimate))]
    public class DlgZgAdGiftDescUIController : AnimateDialogController<ScaleDialogAnimate>
    {
        public GameObject goTitle;
	    public GameObject goDesc;
	    public Button btnGet;
	    public Button btnClose;

	    public override string[] actions { get { return new string[] { "DlgClose" }; } }
	    public void SetData()
	    {
		    btnClose.gameObject.SetActive(false);
		    btnGet.gameObject.SetActive(false);
		    btnGet.onClick.RemoveAllListeners();

		    goTitle.SetActive(false);
		    goTitle.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
		    goTitle.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
		    
		    goDesc.SetActive(false);
		    // The same RGB is tweened to alpha 1 in ShowAnim, so only the text's opacity changes.
		    goDesc.GetComponent<Text>().color = new Color(122f / 255f, 67f / 255f, 40f / 255f, 0);
		    StartCoroutine(ShowAnim());
	    }

	    private IEnumerator ShowAnim()
	    {
		    yield return new WaitForSeconds(0.7f);
		    goTitle.SetActive(true);
		    goTitle.transform.DOScale(1f, 0.6f);
		    goTitle.GetComponent<Image>().DOColor(new Color(1f, 1f, 1f, 1f), 0.6f);
		    yield return new WaitForSeconds(0.6f);
		    
		    goDesc.SetActive(true);
		    goDesc.GetComponent<Text>().DOColor(new Color(122f / 255f, 67f / 255f, 40f / 255f, 1f), 0.3f);
		    yield return new WaitForSeconds(0.1f);
		    
		    btnGet.gameObject.SetActive(true);
		    // SetData clears the listeners before each run, so the get button keeps a single
		    // handler; the close button gets no listener here.
		    btnGet.onClick.AddListener(OnGetClick);
		    btnClose.gameObject.SetActive(true);
	    }

	    private void OnGetClick()
	    {
		    DialogStateManager.Instance.FireAction("DlgClose", null);
	    }
    }
}
