using UnityEngine;

/// <summary>
/// Ends the loading screen; LoadingBar calls it once the bar is full.
/// </summary>
public class DisableLoadingPanel : MonoBehaviour {

	public void DisableLoadingPanelFunc () {
		CanvasPanelHandler.Instance.LoadingPanel.gameObject.SetActive (false);
		CanvasPanelHandler.Instance.MainMenuPanel.gameObject.SetActive (true);
	}
}
