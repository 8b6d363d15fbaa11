/*
 * Pre-creates inactive copies of configured prefabs, each group kept under its own child folder
 * object. After an optional delay, it creates a few copies per frame, then hands them out by
 * prefab name and takes them back. Awake builds the folders and the name-to-index map, Start
 * starts the delay, and Update fills one target after another until each holds its preSpawnNum.
 * SetSpawn reuses an inactive copy, rebuilds a destroyed one or grows the group, while prefabs
 * with no target are instantiated plainly. PoolSign marks pooled copies, so the static recycle
 * method can tell which objects to keep and which to destroy.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

// pool manager
public class Pool : MonoBehaviour {

    private Transform myTF;     // pool manager's transform
    private bool isRectTransform = false;   // is single instance of ui-objs
    public bool isDontDestroyOnLoad = false;    // scene change it still exists

    [SerializeField] private Target[] targets;  // prepared instantiations in pre-spawn

    public int preSpawnNumWithFrame = 1;    // number of pre-spawns per update
    public float preSpawnDelaytime = 0f;    // pre-spawns delay time
    private int curPreSpawnNumWithFrame;    // current frame spawns with number
    private int curPreSpawnTargetsI;    // current spawn to target index number
    private bool isPreSpawn = false;    // check the start of the pre-spawn
    /// <summary>
    /// Filled in Awake, where Add throws if two targets share a prefab name. SetSpawn looks up the
    /// passed object's name, so callers pass the prefab itself, not a spawned copy.
    /// </summary>
    private Dictionary<string, int> targetDic = new Dictionary<string, int>();  // target index by prefab name

	void Awake () {
        myTF = transform;
        // find instance is ui-objs
        if (GetComponent<RectTransform>() != null)
        {
            isRectTransform = true;
        }

        // The transformation required to setup pre-spawn obj before execution
        for (int i = 0; i < targets.Length; i++)
        {
            targetDic.Add(targets[i].Obj.name, i);
            // create spawn folder
            if (isRectTransform)
            {
                // Each folder is created at the scene root, named after its prefab, and then moved
                // under the pool.
                targets[i].spawnParentTF = new GameObject(targets[i].Obj.name).AddComponent<RectTransform>().transform;
            }
            else
            {
                targets[i].spawnParentTF = new GameObject(targets[i].Obj.name).transform;
            }
            // set spawn folder
            targets[i].spawnParentTF.SetParent(myTF, !isRectTransform);
        }
    }

    void Start()
    {
        // DontDestroyOnLoad function
        if (isDontDestroyOnLoad)
        {
            // DontDestroyOnLoad takes effect only for a root object; the folders and pooled copies
            // persist with it as children.
            DontDestroyOnLoad(gameObject);
        }

        // delay: star to go on pre-Spawn
        StartCoroutine(StartPreSpawn(preSpawnDelaytime));
    }

    // use corotuine coundown : is go on pre-Spawn
    IEnumerator StartPreSpawn(float delayTime)
    {
        // Even with a delay of 0, pre-spawning starts no earlier than a later frame.
        yield return new WaitForSeconds(delayTime);     // star to go on
        // An empty targets array never turns pre-spawning on, which keeps Update from indexing
        // targets[0].
        if (curPreSpawnTargetsI < targets.Length)
        {
            isPreSpawn = true;
        }
    }
	
	void Update () {
        if (isPreSpawn)
        {
            // Each loop pass either creates one copy or advances to the next target, and both
            // count against preSpawnNumWithFrame. For example, with a budget of 2 and target A
            // needing 1 copy, the first pass creates A's copy and the second pass only finds A
            // full and moves on to B. A target with preSpawnNum 0 still uses up a pass.
            curPreSpawnNumWithFrame = 0;

            while(curPreSpawnNumWithFrame < preSpawnNumWithFrame)
            {
                // fixture a target pack pre-spawn objects , is there be inadequate
                if (targets[curPreSpawnTargetsI].spawnObjs.Count < targets[curPreSpawnTargetsI].preSpawnNum)
                {
                    // instantiate obj
                    targets[curPreSpawnTargetsI].SetAddObj(isRectTransform);
                }
                else
                {
                    curPreSpawnTargetsI++;
                    // pre-Spawn complete
                    if (curPreSpawnTargetsI >= targets.Length)
                    {
                        isPreSpawn = false;
                        break;
                    }
                }
                curPreSpawnNumWithFrame++;
            }
        }
    }
    
    // spawn manager --> hide -> show (nil -> create the world)
    // position   --->   obj spawn position in the world
    // rotztion   --->  obj spawn rotation in the world
    // parentTF  ---> obj spawn transform parent in the world
    public GameObject SetSpawn(GameObject obj, Vector3 position, Quaternion rotation, Transform parentTF = null, bool isAutoShow = true)
    {
        int targetI;
        if (targetDic.TryGetValue(obj.name, out targetI))   // found the targt index in the pool according name obj's
        {
            return targets[targetI].SetSpawn(position, rotation, parentTF, isRectTransform, isAutoShow);
        }
        // No target matches this name, so the object is a plain instance without PoolSign, and
        // SetRecycleOrDestroy will destroy it instead of keeping it.
        GameObject nullTargetObj = GameObject.Instantiate(obj, position, rotation);
        if (parentTF != null)
        {
            nullTargetObj.transform.SetParent(parentTF, !isRectTransform);
        }
        if (!isAutoShow)
        {
            nullTargetObj.SetActive(false);
        }

        return nullTargetObj;
    }

    // unit world's all pool spawns obj: waits for the use of - > sleep
    public void SetHideAll()
    {
        // Copies are only deactivated, not moved back to their folders, so each keeps whatever
        // parent SetSpawn gave it.
        for (int i = 0; i < targets.Length; i++) // traversal all target
        {
            for (int j = 0; j < targets[i].spawnObjs.Count; j++)    // traversal target all spawns
            {
                if (targets[i].spawnObjs[j] != null)    // is exist
                {
                    // Disable spawns ， Sleep -> with awakening into world
                    if (targets[i].spawnObjs[j].activeSelf)
                    {
                        targets[i].spawnObjs[j].SetActive(false);
                    }
                }
                else    // doesn't exist is removed from the pool , continue
                {
                    // A destroyed entry is dropped, and j-- makes sure the element shifted into
                    // slot j is still checked.
                    targets[i].spawnObjs.RemoveAt(j);
                    j--;
                }
            }
        }
    }

    // recycling spawn obj (awaken 》 sleep) or , destroy has been missed
    public static void SetRecycleOrDestroy(GameObject obj)
    {
        // PoolSign marks objects the pool created, and any other object is destroyed. Because the
        // method is static, it works without a reference to the pool.
        PoolSign poolSign = obj.GetComponent<PoolSign>();
        if (poolSign != null)   // is exist to recycle
        {
            // Setting the parent property keeps the world position. The SetActive(false) that
            // follows triggers PoolSign's OnDisable, which restores the saved scale.
            if (obj.transform.parent != poolSign.spawnParentTF)
            {
                // recycling
                obj.transform.parent = poolSign.spawnParentTF;
            }
            obj.SetActive(false);
        }
        else   // is exist destroy
        {
            Destroy(obj);
        }
    }

    /// <summary>
    /// One prefab's group of copies. Slots in spawnObjs keep their index, because a rebuilt copy is
    /// written back into the same slot. curI remembers where the last search stopped, so the next
    /// search starts after the copy handed out last.
    /// </summary>
    [System.Serializable]
    class Target
    {
        public GameObject Obj;  // pre-spawn prefab
        public int preSpawnNum;     // number of pre-spawn

        // for mark spawns: one pre-spawn target corresponds to a spawn forlder

        internal Transform spawnParentTF;   // handle of spawn folder
        internal List<GameObject> spawnObjs = new List<GameObject>();   // handle of spawn objs 
        
        // SetFindHideObj function paragram -----> is awaken mark
        int curI = 0;   // current spawn index
        /// <summary>
        /// Marks where the current search began, so the wrap-around pass stops before scanning that
        /// part again.
        /// </summary>
        int startI = 0; // traversal index start

        // add spawn objs
        public void SetAddObj(bool isRTF)
        {
            GameObject newObj = GameObject.Instantiate(Obj);
            // When the prefab is active, PoolSign's Awake runs during AddComponent and records the
            // copy's initial scale before the copy is put to sleep.
            newObj.AddComponent<PoolSign>().spawnParentTF = spawnParentTF; // back recycling mark
            // Appends the index, so a prefab Bullet gives Bullet(Clone)3; copies differ in the
            // hierarchy and never match the prefab name in targetDic.
            newObj.name += spawnObjs.Count.ToString();

            newObj.transform.SetParent(spawnParentTF, !isRTF);
            newObj.SetActive(false);   // sleep
            spawnObjs.Add(newObj); 
        }

        // fix target pack exist miss spawn to instantiate
        // SpawnObjsI ------> fix target's spawn index
        GameObject SetFixMissObj(int SpawnObjsI, bool isRTF )
        {
            // Rebuilds a destroyed copy in its old slot, so the list keeps its length and curI
            // stays valid.
            GameObject newObj = GameObject.Instantiate(Obj);
            newObj.AddComponent<PoolSign>().spawnParentTF = spawnParentTF; // back recycling mark
            newObj.name += SpawnObjsI.ToString();

            newObj.transform.SetParent(spawnParentTF, !isRTF);
            newObj.SetActive(false);   // sleep
            spawnObjs[SpawnObjsI] = newObj;
            return spawnObjs[SpawnObjsI];
        }

        // find a sleep -> use it
        public GameObject SetSpawn(Vector3 position,Quaternion rotation, Transform parentTF, bool isRTF, bool isAutoShow)
        {
            // SetFindHideObj always returns an object: a sleeping copy, a rebuilt one or a newly
            // added one.
            Transform findObjTF = SetFindHideObj(isRTF).transform;   // find a sleep pre-spawn 
            // Position and rotation are set before reparenting. For non-UI copies SetParent keeps
            // this world pose, while for UI copies it keeps the local values instead.
            findObjTF.position = position; // origin position in the world
            findObjTF.rotation = rotation; // origin rotation in the world
            // With no parent given, the copy goes back to its folder, which matters after an
            // earlier spawn parented it elsewhere.
            if (parentTF == null)    // is or restore value
            {
                if (findObjTF.parent != spawnParentTF)
                {
                    findObjTF.SetParent(spawnParentTF, !isRTF);
                }
            }
            else    // origin set value in the world
            {
                findObjTF.SetParent(parentTF, !isRTF);
            }
            // With isAutoShow false the copy stays inactive, so a later search can return the same
            // copy again until the caller activates it.
            if (isAutoShow)
            {
                findObjTF.gameObject.SetActive(true);
            }
            return findObjTF.gameObject;
        }

        // find may be a pre-spawn's sleep
        GameObject SetFindHideObj(bool isRTF)
        {
            // Two-pass round robin: scan from curI to the end, then from 0 up to the old start.
            // The first inactive or destroyed slot wins, and curI moves past it. For example, with
            // 4 copies, curI at 2, slots 2 and 3 active and slot 0 inactive, the first pass ends
            // at 4 and the second returns slot 0, leaving curI at 1.
            startI = curI;      // starting position
            // priority to use --> curI is starting position of traversal
            while (curI < spawnObjs.Count)  // cycles traversal
            {
                if (spawnObjs[curI] != null)   // is there missing
                {
                    if (!spawnObjs[curI].activeSelf)    // is spawn sleep
                    {
                        curI++;  // spawn is used(awaken) seeks to continue
                        return spawnObjs[curI - 1];
                    }
                }
                else
                {
                    curI++;
                    return SetFixMissObj(curI - 1, isRTF);  // can't find fix a pre-spawn obj
                }
                curI++;     // continue to traverse
            }
            curI = 0;   // attempted to go back to 0 to start the cycle
            while (curI < startI)   // traverse the start position setting to the current cycle
            {
                // curI can pass the list's end when startI is larger than the count, which happens
                // after SetHideAll has removed destroyed entries.
                if (curI >= spawnObjs.Count)
                {
                    break;  // in case of little to be fixed this time a missing one pre-spawn
                }
                if (spawnObjs[curI] != null)   // is there missing
                {
                    if (!spawnObjs[curI].activeSelf)    // is spawn sleep
                    {
                        curI++;  // spawn is used(awaken) seeks to continue
                        return spawnObjs[curI - 1];
                    }
                }
                else
                {
                    curI++;
                    return SetFixMissObj(curI - 1, isRTF);  // can't find fix a pre-spawn obj
                }
                curI++;     // continue to traverse
            }

            // found no results, additional spawn doesn't exist enough of this time
            SetAddObj(isRTF);
            // All copies were in use, so SetAddObj appended a new one. That copy is the last
            // element, and the next search restarts at 0.
            curI = 0;   // reset the spawn index (0 initial value)

            return spawnObjs[spawnObjs.Count - 1];
        }
    }
}
