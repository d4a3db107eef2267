/*
 * Holds one focused dialog state, a stack of the dialogs it covers and a queue of dialogs waiting
 * to open, all in static fields. Opening pushes the focused state and calls OnEnter, whose
 * NewDialogUI takes a pooled canvas and instantiates the prefab through an LRU cache keyed by
 * path. Closing returns the canvas after 2 seconds, resumes the covered state, then exits the
 * closed one. Update forwards OnUpdate and, when nothing is focused, opens the first queued dialog
 * that allows it.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
using Telnoza.Game.SDK;

namespace uframework {
	public class WrapDialogState {
	    public DialogStateInterface dialogState;
	    public object data;
	    public WrapDialogState(DialogStateInterface Dialog, object Data = null) {
	        dialogState = Dialog;
	        data = Data;
	    }
	}

	public class DialogStateManager : MonoBehaviour {
		public static DialogStateManager Instance {
			get{ return _instance; }
		}

		public Canvas[] defaultDialogCavans;
		public Canvas tempCavans; 	// 加载预制体时的中间值
		public GameObject cavansPrefab; // defaultDialogCavans 为空时使用该默认值 (角色,货币等正常显示)
		public Transform canvansParent;
		public static DialogStateInterface CurrentState {
			get{ return _CurrentState;}
		}
		[HideInInspector]
		public Canvas currentCavans;
		public int currentSortOrder {
			get { return currentCavans.sortingOrder; }
		}

		// --- --- --- 
		static DialogStateManager _instance = null;

		/// <summary>
		/// Index 0 is the oldest covered dialog, and the top of the stack is the last element.
		/// </summary>
		static MyStack<DialogStateInterface> dialogStack = new MyStack<DialogStateInterface>();
		static DialogStateInterface _CurrentState;
		static List<WrapDialogState> pendingDialogs = new List<WrapDialogState>();
		/// <summary>
		/// Holds single-task dialog instances by prefab path. PreloadDialogUI and NewDialogUI fill
		/// it, and later opens reactivate the stored instance.
		/// </summary>
		static Dictionary<string, GameObject> singleTaskDialogs = new Dictionary<string, GameObject>();
		static LRUCache<GameObject> prefabLRUCache = new LRUCache<GameObject>(5);
		CavansPool cavansPool;

		// --- --- --- 

		void Awake() {
			// A second manager destroys its own GameObject, so the first instance and its canvas
			// pool stay in use.
			if(_instance != null) {
				Destroy(this.gameObject);                
				return;
			}
			_instance = this;
		
			DontDestroyOnLoad (this);			
			cavansPool = new CavansPool();
			cavansPool.Init(cavansPrefab, defaultDialogCavans, canvansParent);            
		}

		void Update(){
			if (CurrentState != null){
				CurrentState.OnUpdate();	// 控制各界面Update
			}
			CheckAndAutoOpenDialog();	// Manger自己的Update, 在无弹窗时打开等待中的弹窗
		}
		// --- --- --- 
		public void ResetCanvasCamera(){
			cavansPool.ResetCanvasCamera();
		}

		// 处理任意状态下的UI action
		public bool FireAction(string action, object data = null) {
			return HandleAction (action, data);
		}

		public void OpenDialog<T>(IntCallBack data) where T : DialogStateAbstract,new() {
			DialogStateAbstract dialogState = new T ();
			ChangeState (dialogState, data);
		}

		public void OpenDialog<T>(object data = null) where T : DialogStateAbstract,new() {
			DialogStateAbstract dialogState = new T();
			ChangeState (dialogState, data);
		}

		public void OpenDialog(DialogStateInterface dialogState, object data = null) {
			ChangeState (dialogState, data);
		}

		public void AutoOpenDialog<T>(object data = null) where T : DialogStateAbstract,new() {
			DialogStateAbstract dialogState = new T();
			// The dialog is queued rather than opened, and CheckAndAutoOpenDialog opens it once no
			// dialog is focused.
			pendingDialogs.Add(new WrapDialogState(dialogState, data));
		}

		public void AutoOpenDialog(DialogStateInterface dialog, object data = null){
			pendingDialogs.Add(new WrapDialogState(dialog, data));
		}

		public void CloseDialog<T>() where T : DialogStateAbstract {
			// 检测弹窗是不是当前dialog
			if(CurrentState is T) {
				// The focused match closes through its own ChangeState, so its controller exit
				// runs before the manager resumes the next dialog.
				CurrentState.ChangeState(null);
				return;
			}

			// 检测弹窗是不是其他dialog
			DialogStateInterface dialog = null;
			foreach(var item in dialogStack.list) {
				if(item is T) {
					dialog = item;
					break;
				}
			}
			
			// A covered match is closed on the system path and removed from the stack by hand,
			// because that path leaves the stack alone.
			if(dialog != null) {
				dialog.ChangeState(null, null, false, true);
				dialogStack.list.Remove(dialog);
			}
		}

		void CheckAndAutoOpenDialog() {
			if(_CurrentState != null){
				return;
			}

			// At most one dialog opens per frame: the first entry whose CanAutoOpen is true.
			// Entries that refuse stay queued in their order.
			for(int i = 0 ; i < pendingDialogs.Count; i++) {
				WrapDialogState wrapDialog = pendingDialogs[i];
				if(wrapDialog.dialogState.CanAutoOpen()) {
					pendingDialogs.RemoveAt(i);
					OpenDialog(wrapDialog.dialogState, wrapDialog.data);
					return;
				}
			}
		}

		// 处理存在过渡动效的单任务弹窗
		public void AutoOpenSingleDialog(DialogStateInterface dialog, object data = null, bool replace = true){
			string dialogPath = dialog.PrefabPath;
			if(CurrentState != null ){
				// When replace is false, a focused dialog with the same prefab stays and nothing
				// is queued. Otherwise it is asked to close.
				if(CurrentState.PrefabPath == dialogPath) {
					if(!replace){
						return;
					}else{
						CurrentState.ChangeState(null);      // 触发当前界面返回
					}
				}
			}

			// 弹窗栈里去除已存在的同prefab界面
			var stackedDialogs = new List<DialogStateInterface>(dialogStack.list);
			// Iterates a copy, because matching entries are removed from dialogStack.list inside
			// the loop.
			foreach(var tempDialog in stackedDialogs){
				if(tempDialog.PrefabPath == dialogPath){
					tempDialog.ChangeState(null, null, false, true);
					dialogStack.list.Remove(tempDialog);
				}
			}

			// 剔除重复的等待队列
			var remainingPending = new List<WrapDialogState>(pendingDialogs);
			foreach(var tempDialog in pendingDialogs){
				if(tempDialog.dialogState.PrefabPath == dialogPath){
					remainingPending.Remove(tempDialog);
				}
			}
			// Rebuilding the list drops every queued entry for this prefab, so the new request is
			// the only one left for it and goes to the end of the queue.
			pendingDialogs = remainingPending;

			pendingDialogs.Add(new WrapDialogState(dialog, data));
		}

		public void PreloadSingleDialog(DialogStateInterface dialog) {
			if(dialog != null) {
				dialog.PreloadSingle();
			}
		}

		// for canvas action
		public bool HandleAction(string action, object data = null) {
			bool ret = false;			
			if(_CurrentState != null) {
				// The focused state gets the action first. If it does not handle it, the covered
				// states are asked from the bottom of the stack upward, and the first that returns
				// true ends the search.
				ret = _CurrentState.OnAction (action, data);

				if(!ret) {
					foreach(var item in dialogStack.list) {
						if(item.OnAction(action, data)) {
							ret = true;
							break;
						}
					}
				}
			}

			// An unhandled DlgClose with nothing focused resumes the top covered state. ret stays
			// false, so the warning is still logged and false is returned.
			if(!ret && action == "DlgClose" && _CurrentState == null && dialogStack.Count > 0) {
				_CurrentState = dialogStack.Pop();
				currentCavans = _CurrentState.GetBelongCavans();
				CurrentState.OnResume(data);
			}
			
			if(!ret) {
				Log.LogWarning(action + " not handled");
			}

			return ret;
		}
		
		// close dialog by action : 每个界面自行处理
		void DirectState2Null(DialogStateInterface state){
			Canvas canvas = state.GetBelongCavans();
			// Returns the canvas at once, without the 2 second delay used on the other close
			// paths.
			cavansPool.Despawn(canvas);
			state.OnExit();
			state.ChangeState(null, null, true);
		}


		// close dialog by system
		public void DirectChangeDialog2Null(DialogStateInterface state) {
			Canvas canvas = state.GetBelongCavans();
			// Leaves _CurrentState and dialogStack unchanged, so callers remove the state from the
			// stack themselves.
			cavansPool.DespawnDelay(canvas, 2f);
			state.OnExit();
		}

		public bool ChangeState(DialogStateInterface newState, object data = null) {
			if(_CurrentState != null) {
				// While the focused dialog runs its exit, a new state is queued and opened later
				// from Update. A null newState passes through so the close can finish.
				if(_CurrentState.IsExiting() && newState != null) {//当前弹窗退出过程中, 新的弹窗入栈等待
					AutoOpenDialog(newState, data);
					return true;
				}
			}

			if(newState == null && _CurrentState != null) {
				// The canvas stays active for 2 seconds before it goes back to the pool.
				cavansPool.DespawnDelay(CurrentState.GetBelongCavans(), 2f);
				currentCavans = null;

				DialogStateInterface closingState = _CurrentState;

				_CurrentState = null;

				if(dialogStack.Count > 0) {
					// The covered state resumes before OnExit is called on the closing one, and
					// data is passed to OnResume.
					_CurrentState = dialogStack.Pop();
					currentCavans = _CurrentState.GetBelongCavans();
					CurrentState.OnResume(data);
				}

				closingState.OnExit();
			} else {

				// A focused state that blocks others keeps focus, and the new state is queued
				// instead.
				if(CurrentState != null && CurrentState.IsBlockOther()) {
					AutoOpenDialog(newState, data);
					return true;
				}

				if(CurrentState != null) {
					// The focused state is covered, not exited: it gets no OnExit call and resumes
					// when the new state closes.
					dialogStack.Push(CurrentState);
				}

				_CurrentState = newState;

				newState.OnEnter(data);				
			}

			return true;
		}


		//仅仅预加载单任务的弹窗
		public void PreloadDialogUI(DialogStateInterface dialogState, string dialogPath){
			if(!dialogState.IsSingle()){
				return;
			}

			// A single-task dialog is instantiated once per PrefabPath, so a second preload is
			// ignored.
			if(dialogState.IsSingle() && singleTaskDialogs.ContainsKey(dialogState.PrefabPath)){
				return;
			}

			var go = prefabLRUCache.Get(dialogPath);
			if (go == null)
			{
				go = ResourceManage.Load<GameObject>(dialogPath);
				prefabLRUCache.Put(dialogPath, go);
			}

			if(go == null){
				return;
			}

			// The preloaded instance stays inactive under tempCavans until NewDialogUI reparents
			// it onto a canvas.
			var dialog = GameObject.Instantiate(go, tempCavans.transform);
			dialog.SetActive(false);
			singleTaskDialogs.Add(dialogState.PrefabPath, dialog);
		}

		public GameObject NewDialogUI(DialogStateInterface dialogState, string dialogPath) {
			if(dialogState.IsSingle()) {
				// A cached single-task instance is reactivated and moved to a freshly spawned
				// canvas instead of being instantiated again.
				if(singleTaskDialogs.ContainsKey(dialogState.PrefabPath)){
					GameObject gameObject = singleTaskDialogs[dialogState.PrefabPath];
					gameObject.SetActive(true);
					currentCavans = null;

					if(!dialogState.DontSpawnCavans) {
						currentCavans = cavansPool.Spawn ();
					}

					dialogState.SetBelongCavans (currentCavans);
					gameObject.transform.SetParent((dialogState.GetBelongCavans()).transform);

					return gameObject;
				}
			}
			
			var go = prefabLRUCache.Get(dialogPath);
			if (go == null)
			{
				go = ResourceManage.Load<GameObject>(dialogPath);
				prefabLRUCache.Put(dialogPath, go);
			}

			if(go == null){
				return null;
			}

			// When the state skips canvas creation, currentCavans keeps whatever canvas it already
			// holds, and the dialog is parented there.
			if(!dialogState.DontSpawnCavans) {
				currentCavans = cavansPool.Spawn ();
			}

			dialogState.SetBelongCavans (currentCavans);

			var dialog = GameObject.Instantiate(go, (dialogState.GetBelongCavans()).transform);
			if(dialogState.IsSingle()) {
				// New single-task instances are recorded so that later opens reuse them.
				singleTaskDialogs.Add(dialogState.PrefabPath, dialog);
			}

			return dialog;
		}

		public void MoveToTempCanvas(GameObject dialog) {
			dialog.transform.SetParent(tempCavans.transform);
		}

		public void CloseAllPresentDialog(object data = null) {
			// each close (as the dialog's own close does) brings the next one back from the stack
			while(CurrentState != null) {
				CurrentState.ChangeState(null, data, true);
			}

			// Any dialogs still left on the stack are closed directly, with their canvases
			// returned at once.
			while(dialogStack.Count > 0) {
				var item = dialogStack.Pop();
				DirectState2Null(item);
			}
		}

		public void RemoveAllAutoOpenDialog(){
			pendingDialogs.Clear();	
		}

		public void RemovePendingDialog<T>() where T:DialogStateInterface {
			// Works on a copy so that entries can be removed from pendingDialogs during the loop.
			var pendingDialogsCopy = new List<WrapDialogState>(pendingDialogs);
			foreach(var tempDialog in pendingDialogsCopy){
				if(tempDialog.dialogState is T){
					pendingDialogs.Remove(tempDialog);
				}
			}
		}

		public bool IsDialogStatePending<T>() where T : DialogStateInterface {
			foreach(var item in pendingDialogs){
				if(item.dialogState is T){
					return true;
				}
			}
			return false;
		}

		public bool IsDialogStateFocusOrPending<T>() where T:DialogStateInterface {
			// Unlike IsDialogExist, this does not check the covered dialogs on the stack.
			if(CurrentState is T){
				return true;
			}
			
			foreach(var tempDialog in pendingDialogs){
				if(tempDialog.dialogState is T){
					return true;
				}
			}
			return false;
		}

		public bool IsDialogExist<T>() where T:DialogStateInterface {
			if(CurrentState is T){
				return true;
			}
			foreach(var item in pendingDialogs){
				if(item.dialogState is T){
					return true;
				}
			}
			
			foreach(var item in dialogStack.list){
				if(item is T){
					return true;
				}
			}

			return false;
		}
		
		public bool CloseCurrentDialogIfPresent(object data)
		{
			if (CurrentState == null) {
				return true;
			}
			
			// Closes through the manager directly, so the state's controller OnExit does not run
			// first.
			return ChangeState(null, data);
		}
		
		public bool IsDialogPresent()
		{
			return CurrentState != null;
		}

		public bool IsNormalDialogPresent() {
            // Dialogs on canvases tagged SpecialDialog do not count as normal.
            return CurrentState != null && !CurrentState.GetBelongCavans().CompareTag("SpecialDialog");
		}
		
		public bool CheckAndCloseCurrentDialogIfPresent(DialogStateInterface dialog)
		{
			// Compares references, so only the exact focused instance is closed.
			if (dialog != CurrentState)
			{
				return false;
			}
			
			return CloseCurrentDialogIfPresent();
		}

		public bool CloseCurrentDialogIfPresent() {
			return CloseCurrentDialogIfPresent(null);
		}

		public T GetPresentDialog<T>() where T : DialogStateInterface
		{
			// The focused state is checked first, then the stack from its oldest entry. When
			// nothing matches, default(T) is returned, which is null for reference types.
			if(CurrentState is T){
				return (T)CurrentState;
			}

			foreach(var item in dialogStack.list){
				if(item is T){
					return (T)item;
				}
			}

			return default(T);
		}

		public void UpdateParticleToTop(GameObject go)
		{
			var particleRenderers = go.GetComponentsInChildren<ParticleSystemRenderer>();
			foreach (var particle in particleRenderers)
			{
				// Lifts each particle renderer above the current canvas: order 2 on a canvas at 40
				// becomes 43. The offset is added to the existing value, so calling this twice
				// adds it twice.
				particle.sortingOrder = particle.sortingOrder + currentCavans.sortingOrder + 1;
			}
		}
	}
}
