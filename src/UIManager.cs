/*
 * Opens and closes the game's screens. Each EnumUIType has a prefab under Resources/UIPrefab, named
 * like its script; OpenUI instantiates it under a UI root that survives scene loads, keeps at most
 * one copy of each open screen, and lets Version decide which of the top and bottom bars go with
 * it. CloseUI hides the screen at once (its OnDisable runs) and destroys it. PanelAction is the
 * back-key list: each screen adds its back action when shown and removes it when hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : Singleton<UIManager>
{
    public static UIManager Instance
    {
        get { return mInstance; }
    }

    public List<Action> PanelAction = new List<Action>();

    public GamePanel panelGame;

    private Dictionary<EnumUIType, GameObject> openUIs = new Dictionary<EnumUIType, GameObject>();

    private Transform uiRoot;

    /// <summary>
    /// Prefab names that differ from the EnumUIType name; the rest are named like the type.
    /// </summary>
    private static readonly Dictionary<EnumUIType, string> prefabNames = new Dictionary<EnumUIType, string>
    {
        { EnumUIType.Top, "TopPanel" },
        { EnumUIType.Underframe, "UnderframePanel" },
        { EnumUIType.SelectGunPanel, "SelecetGunPanel" },
        { EnumUIType.RoleupgradePanel, "Roleupgrade" },
        { EnumUIType.SevenDaySignInPagePanel, "SevensDaySignInPagePanel" },
    };

    public void OpenUI(EnumUIType uiType)
    {
        if (GetUIObject(uiType) == null)
        {
            if (uiRoot == null)
            {
                GameObject root = new GameObject("UIRoot");
                root.AddComponent<Canvas>();
                UnityEngine.Object.DontDestroyOnLoad(root);
                uiRoot = root.transform;
            }
            string prefabName;
            if (!prefabNames.TryGetValue(uiType, out prefabName))
            {
                prefabName = uiType.ToString();
            }
            GameObject prefab = Resources.Load<GameObject>("UIPrefab/" + prefabName);
            GameObject ui = UnityEngine.Object.Instantiate(prefab, uiRoot);
            ui.name = prefabName;
            openUIs[uiType] = ui;
            if (uiType == EnumUIType.GamePanel)
            {
                panelGame = ui.GetComponent<GamePanel>();
            }
        }
        Singleton<Version>.mInstance.HideButton(uiType);
    }

    public void CloseUI(EnumUIType uiType)
    {
        GameObject ui = GetUIObject(uiType);
        if (ui == null)
        {
            return;
        }
        openUIs.Remove(uiType);
        ui.SetActive(false);
        UnityEngine.Object.Destroy(ui);
    }

    /// <summary>
    /// The open screen of that type, or null.
    /// </summary>
    public GameObject GetUIObject(EnumUIType uiType)
    {
        GameObject ui;
        if (openUIs.TryGetValue(uiType, out ui))
        {
            return ui;
        }
        return null;
    }
}
