/*
 * Pools prefab instances listed line by line in the Resources text asset PrefabName, with one
 * TargetClass per line and a parent object for each under the pool. init must run before Spawn,
 * SetHideAll or pre-spawning, because it builds _Targets and the name-to-index map. Spawn hands
 * back an inactive pooled instance, or adds one when all are busy. Unlisted prefabs fall back to a
 * plain Instantiate. A pooled object goes back to the pool simply by being deactivated. After
 * StartPreSpawn, Update tops every target up to its PreSpawnNum, spreading the work over frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class ResourcePool : MonoBehaviour
{
    private static ResourcePool _instance;
    /// <summary>
    /// Lazily finds an existing ResourcePool in the scene, or else creates a GameObject named after
    /// the type and adds one, so the getter does not return null.
    /// </summary>
    public static ResourcePool Instance
    {

        get
        {

            if (_instance == null)
            {
                _instance = (ResourcePool)FindObjectOfType(typeof(ResourcePool));
                if (_instance == null)
                {
                    GameObject NewThisObj = new GameObject();
                    _instance = NewThisObj.AddComponent<ResourcePool>();
                    NewThisObj.name = typeof(ResourcePool).ToString();
                }
                else
                {

                }
            }
            return _instance;
        }
    }

    public bool IsDontDestroyOnLoad = true; //设置对象在加载的过程中不被摧毁

    private Transform ThisTF;

    /// <summary>
    /// Passed to every TargetClass call; when true, reparenting keeps local position, rotation and
    /// scale instead of world values.
    /// </summary>
    private bool IsRectTransform;

    /// <summary>开始准生产的延迟时间</summary>
    [System.NonSerialized]
    public float PreSpawnDelaytime;

    /// <summary>目标队列</summary>
    private TargetClass[] _Targets;

    private Dictionary<string, int> TargetDic = new Dictionary<string, int>(); //存储每个对象的对应表

    /// <summary>读取准备好的物体名称列表,配合编辑器工具使用</summary>
    private List<string> prefabNames;

    /// <summary>帧生成数量</summary>
    [System.NonSerialized]
    public int PreSpawnNumWithFrame = 1;
    /// <summary>当前帧生成数量</summary>
    int CurPreSpawnNumWithFrame;

    int CurPreSpawnTargetsI;
    /// <summary>是否在生成</summary>
    bool IsPreSpawn;

    void Awake()
    {
        if (IsDontDestroyOnLoad)
        {
            DontDestroyOnLoad(this.gameObject);
        }
        ThisTF = this.transform;
    }

    /// <summary>初始化</summary>
    public void init()
    {
        // The name list is loaded first; each line gets a TargetClass whose parent GameObject
        // carries the full line as its name.
        GetListFile();
        _Targets = new TargetClass[prefabNames.Count];
        for (int i = 0; i < _Targets.Length; i++)
        {
            _Targets[i] = new TargetClass();
            _Targets[i].ObjParentTF = new GameObject(prefabNames[i]).transform;
            _Targets[i].ObjParentTF.SetParent(ThisTF);
            // Dictionary.Add throws on a duplicate key, so two lines with the same
            // GetSubString("/") result stop init. The parent keeps the full line, which SetAddObj
            // uses as the load path.
            TargetDic.Add(prefabNames[i].GetSubString("/"), i);
        }
    }

    void GetListFile()
    {
        prefabNames = new List<string>();
        // Expects a TextAsset named PrefabName at a Resources root; each line is a prefab path
        // under Resources/Prefab.
        var textAsset = Resources.Load<TextAsset>("PrefabName");
        var sr = new StringReader(textAsset.text);//如果把文本放在外面，而在内部进行读取：StringReader sr=new StringReader(text);
        var tempStr = sr.ReadLine();
        while (tempStr != null)
        {
            prefabNames.Add(tempStr);
            tempStr = sr.ReadLine();
        }
        sr.Close();
        sr.Dispose();
    }

    /// <summary>
    /// Waits delayTime in scaled time, then lets Update begin filling targets.
    /// </summary>
    IEnumerator StartPreSpawn(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        IsPreSpawn = true;

    }

    void Update()
    {
        if (IsPreSpawn)
        {
            // Each frame makes at most PreSpawnNumWithFrame passes, and a pass that only moves to
            // the next full target still counts. For example, with 1 per frame and PreSpawnNum 2,
            // target 0 fills on frames 1 and 2, and frame 3 only advances to target 1.
            CurPreSpawnNumWithFrame = 0;
            while (CurPreSpawnNumWithFrame < PreSpawnNumWithFrame)
            {
                if (_Targets[CurPreSpawnTargetsI].SpawnObjs.Count < _Targets[CurPreSpawnTargetsI].PreSpawnNum)
                {
                    _Targets[CurPreSpawnTargetsI].SetAddObj(IsRectTransform);
                }
                else
                {
                    CurPreSpawnTargetsI++;
                    if (CurPreSpawnTargetsI >= _Targets.Length)
                    {
                        // Once the last target is full, pre-spawning stops until IsPreSpawn is set
                        // again.
                        IsPreSpawn = false;
                        return;
                    }
                }
                CurPreSpawnNumWithFrame++;
            }
        }
    }

    /// <summary>实例化</summary>
    public Transform Spawn(GameObject obj, Vector3 pos, Quaternion rot)
    {
        // Matching is by obj.name, so only a prefab whose name equals a map key is pooled; any
        // other prefab becomes a fresh instance the pool does not track.
        if (TargetDic.ContainsKey(obj.name))
        {
            return _Targets[TargetDic[obj.name]].GetSpawn(pos, rot, null, IsRectTransform);
        }
        else
        {
            return Instantiate(obj, pos, rot).transform;
        }

    }
    /// <summary>实例化</summary>
    public Transform Spawn(GameObject obj, Vector3 pos, Quaternion rot, Transform parentTF)
    {
        // Requires obj.name to be a listed key; the dictionary indexer throws KeyNotFoundException
        // otherwise, as there is no Instantiate fallback here.
        return _Targets[TargetDic[obj.name]].GetSpawn(pos, rot, parentTF, IsRectTransform);
    }

    /// <summary>将复制出来的物体全部隐藏起来，主要用来重新加载新关卡的时候隐藏所有复制出来的物体，以便从新使用，不需要新开内存</summary>
    /// 如果要删除，得删除ObjParentTF
    public void SetHideAll()
    {
        // Deactivating is what returns objects to the pool, since GetHideTF reuses any inactive
        // entry.
        for (int i = 0; i < _Targets.Length; i++)
        {
            for (int j = 0; j < _Targets[i].SpawnObjs.Count; j++)
            {
                if (_Targets[i].SpawnObjs[j] != null)
                {
                    if (_Targets[i].SpawnObjs[j].activeInHierarchy)
                    {
                        _Targets[i].SpawnObjs[j].SetActive(false);
                    }
                }
                else //为null意味着场景已经切换，里面的东西已被删除,必须要清除列表
                {
                    // j-- offsets RemoveAt shifting later items down, so the item after a removed
                    // one is not skipped.
                    _Targets[i].SpawnObjs.RemoveAt(j);
                    j--;
                }
            }
        }
    }

    /// <summary>目标队列/// </summary>
    [System.Serializable]
    public class TargetClass
    {
        /// <summary>
        /// The prefab is loaded on the first SetAddObj call and cached for later copies and for
        /// FixMissObj.
        /// </summary>
        private GameObject Obj;

        [System.NonSerialized]
        public Transform ObjParentTF;

        GameObject TempObj;

        /// <summary>
        /// CurI is the next list index to try; StartI records where a search began, so the search
        /// wraps around once.
        /// </summary>
        private int CurI;
        private int StartI;

        public int PreSpawnNum = 2; //初始生成的数量

        [System.NonSerialized]
        public List<GameObject> SpawnObjs = new List<GameObject>(); //存储复制出来的物体列表

        /// <summary>
        /// Creates one inactive copy under ObjParentTF and appends it. The suffix is read before
        /// the Add, so copies are numbered 0, 1, 2 after the clone name.
        /// </summary>
        public void SetAddObj(bool isRTF)
        {
            if (Obj == null)
            {
                Obj = Resources.Load("Prefab/" + ObjParentTF.name) as GameObject;
            }
            TempObj = GameObject.Instantiate(Obj);
            TempObj.name = TempObj.name + (SpawnObjs.Count); //保证每个物体唯一名
            SetParent(TempObj.transform, ObjParentTF, isRTF);
            SpawnObjs.Add(TempObj);
            TempObj.SetActive(false);
        }

        /// <summary>修复在非unity下丢失的对象</summary>
        private Transform FixMissObj(int SpawnObjsI, bool isRTF)
        {
            // Replaces a destroyed entry in place at the same index, so list positions stay
            // stable; the copy is returned inactive and GetSpawn activates it.
            TempObj = GameObject.Instantiate(Obj);
            TempObj.name = TempObj.name + (SpawnObjsI); //保证每个物体唯一名
            SetParent(TempObj.transform, ObjParentTF, isRTF);
            TempObj.SetActive(false);
            SpawnObjs[SpawnObjsI] = TempObj;
            return SpawnObjs[SpawnObjsI].transform;
        }

        /// <summary>
        /// Takes the next free instance and sets its world position and rotation. It then reparents
        /// it to parentTF when one is given, or back to ObjParentTF only if it is elsewhere.
        /// Activation comes last, so OnEnable runs with the position and parent already set.
        /// </summary>
        public Transform GetSpawn(Vector3 pos, Quaternion rot, Transform parentTF, bool isRTF)
        {
            var spawnTF = GetHideTF(isRTF);
            spawnTF.position = pos;
            spawnTF.rotation = rot;
            if (parentTF == null)
            {
                if (spawnTF.parent != ObjParentTF)
                {
                    SetParent(spawnTF, ObjParentTF, isRTF);

                }
            }
            else
            {
                SetParent(spawnTF, parentTF, isRTF);
            }
            spawnTF.gameObject.SetActive(true);
            return spawnTF;
        }

        void SetParent(Transform selfTF, Transform parentTF, bool isRTF)
        {
            if (isRTF)
            {
                selfTF.SetParent(parentTF, false);
            }
            else
            {
                selfTF.SetParent(parentTF);
            }
        }

        /// <summary>
        /// Round-robin search: it scans from CurI to the end, then wraps from 0 up to StartI,
        /// returning the first inactive or destroyed entry and leaving CurI just past it. For
        /// example, with 3 entries, CurI at 2 and only entry 0 free, the search finds 0 on the wrap
        /// and CurI becomes 1.
        /// </summary>
        Transform GetHideTF(bool isRTF)
        {
            StartI = CurI;
            while (CurI < SpawnObjs.Count)
            {
                if (SpawnObjs[CurI])
                {
                    if (!SpawnObjs[CurI].activeInHierarchy)
                    {
                        CurI++;
                        return SpawnObjs[CurI - 1].transform;
                    }
                }
                else
                {
                    CurI++;
                    return FixMissObj(CurI - 1, isRTF); //修复____非unity删除游戏对象后，不用删除
				}
                CurI++;
            }
            CurI = 0;
            while (CurI < StartI)
            {
                // The list can be shorter than StartI once SetHideAll has removed destroyed
                // entries.
                if (CurI < SpawnObjs.Count) // 非unity删除游戏对象后，不用删除
                {
                    if (SpawnObjs[CurI])
                    {
                        if (!SpawnObjs[CurI].activeInHierarchy)
                        {
                            CurI++;
                            return SpawnObjs[CurI - 1].transform;
                        }
                    }
                    else
                    {
                        CurI++;
                        return FixMissObj(CurI - 1, isRTF);
                    }
                }
                CurI++;
            }
            //如果循环临近出现找不到一个隐藏，也无准备新对象，就准备
            SetAddObj(isRTF);
            CurI = 0;
            return SpawnObjs[SpawnObjs.Count - 1].transform;
        }
    }
}
