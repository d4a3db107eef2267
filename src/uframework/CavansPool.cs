/*
 * Pools dialog canvases. Init fills a stack with inactive canvases, and Spawn pops one
 * (instantiating the prefab when the stack is empty), puts it on the Dialog sorting layer and
 * gives it an order 5 above the previous spawn. Despawn pushes it back, delayed returns run as
 * coroutines, and the order counter resets once every canvas is back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Telnoza.Game.SDK;


namespace uframework
{	
	public class CanvasInfo {		
		/// <summary>
		/// Camera.main is read only once, during static initialization.
		/// </summary>
		public static Camera camera = Camera.main;
		public static int baseOrderInLayer = 30;
	}
	
	public class CavansPool
	{
		public Stack<Canvas> canvasStack;
		public GameObject cavansPrefab;
		public Transform cavansParent;
		
		const int CavansOffset = 5;
		/// <summary>
		/// Starts at 35, so spawns get orders 35, 40, 45 and so on. After a full reset in Despawn,
		/// the next spawn gets 30.
		/// </summary>
		int currentCavansOrder = CanvasInfo.baseOrderInLayer + CavansOffset;
		int allCanvasCount;
		
				
		public void Init(GameObject prefab, Canvas[] canvasArray, Transform parent) {
			canvasStack = new Stack<Canvas> ();
			foreach(Canvas temp in canvasArray) {
				temp.gameObject.SetActive (false);
				canvasStack.Push(temp);
			}
			allCanvasCount = canvasArray.Length;
			cavansParent = parent;
			cavansPrefab = prefab;
		}
		
		public void ResetCanvasCamera() {
			foreach(Canvas temp in canvasStack) {
				temp.worldCamera = CanvasInfo.camera;
			}
		}

		public void CheckAndDespawnCavans(){
		}

		public Canvas Spawn() {
			if(canvasStack.Count == 0) {
				Debug.Log("dialog cavans 不够用");
				GameObject go = GameObject.Instantiate(cavansPrefab, cavansParent);
				go.GetComponent<Canvas>().worldCamera = CanvasInfo.camera;
				go.GetComponent<Canvas>().sortingLayerName = "Dialog";
				canvasStack.Push(go.GetComponent<Canvas>());
				// Counting the new canvas keeps the full-pool test in Despawn accurate.
				allCanvasCount ++;
			}
			Canvas canvas = canvasStack.Pop();
			canvas.worldCamera = CanvasInfo.camera;
			canvas.sortingLayerName = "Dialog";
			canvas.sortingOrder = currentCavansOrder;
			currentCavansOrder += CavansOffset;
			canvas.gameObject.SetActive(true);
			return canvas;
		}
		
		public void DespawnDelay(Canvas canvas, float delay) {
            // CavansPool is not a MonoBehaviour, so the coroutine runs on a host component.
            CoroutineHelper.Instance.StartCoroutine(_DespawnDelay(delay, canvas));
		}
		
		public IEnumerator _DespawnDelay(float delay, Canvas despawnCanvas) {
			yield return new WaitForSeconds(delay);
			// A destroyed Unity object compares equal to null, so a canvas destroyed during the
			// wait is skipped.
			if(despawnCanvas != null) {
				Despawn(despawnCanvas);
			}
		}
		
		public void Despawn(Canvas canvas) {

            // Canvases tagged SpecialDialog stay active and are not pushed back onto the stack.
            if (!canvas.CompareTag("SpecialDialog"))
            {
                canvas.gameObject.SetActive(false);
                canvasStack.Push(canvas);
            }

			if(canvasStack.Count == allCanvasCount) {
				currentCavansOrder = CanvasInfo.baseOrderInLayer;
			}
		}
	}
}
