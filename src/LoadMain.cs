/*
 * On start, opens the loading panel and runs its coroutine that loads the "UI" scene, with this
 * component hosting the coroutine.
 */
using UnityEngine;

public class LoadMain : MonoBehaviour {

    void Start () {
        StartLoading();
    }

    void StartLoading() {
        UIManager.mInstance.OpenUI(EnumUIType.PanelLoading);
        StartCoroutine(UIManager.mInstance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("UI"));
    }
}
