/*
 * Loads configuration tables into lookup dictionaries held by one persistent component. Instance()
 * finds or creates that component. Its Awake keeps it across scene loads and fills only the hero,
 * monster and gun tables, reading each through ReadXML. The Get...Config helpers turn flat row
 * lists into dictionaries, nested by id and then by level (or by stars). GetItemList and ReadTxt
 * parse text formats.
 */
using System.Collections.Generic;
using UnityEngine;
 
public class ConfigData : MonoBehaviour
{

    private string enemyCofigmsg;

    /// <summary>
    /// loadConfigData replaces these dictionaries rather than filling them, so a reference taken
    /// before Awake still points at the old empty one.
    /// </summary>
    public Dictionary< int ,Dictionary<int,Monster_Data>> enemyConfigdata = new Dictionary<int, Dictionary<int, Monster_Data>>();
    public Dictionary< int ,Dictionary< int ,Hero_Data>> roleConfigData = new Dictionary<int, Dictionary<int, Hero_Data>>();
    public Dictionary< int ,Item_Data> itemConfigData = new Dictionary<int, Item_Data>();
    public Dictionary< int ,Dictionary< int,Gun_Data>> gunConfigData = new Dictionary<int, Dictionary<int, Gun_Data>>();
    public Dictionary< int ,Dictionary<int,StageProduce_Data>> levelProduceConfigData= new Dictionary<int, Dictionary<int, StageProduce_Data>>();
    public Dictionary<int, GiftData> giftConfigData = new Dictionary<int, GiftData>();

    private static ConfigData _instance;
    public static ConfigData Instance()
    {
        
        // The first call searches the scene. Only if no ConfigData exists does it create a
        // GameObject named after the type and add the component, whose Awake then loads the data.
        if (_instance == null)
        {
            _instance = FindObjectOfType(typeof(ConfigData)) as ConfigData;

            if (_instance == null)
            {
                GameObject obj = new GameObject();

                _instance = obj.AddComponent<ConfigData>();
                obj.name = typeof(ConfigData).ToString();
            }
        }

        return _instance;
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        loadConfigData();
    }
    public void loadConfigData()
    {

        roleConfigData =
            GetRoleDicConfig(ReadXML<Hero_Data>.ReadElements(ConstData.RoleCofigDataPath));




        enemyConfigdata = GetEnemyDicConf(ReadXML<Monster_Data>.ReadElements(ConstData.EnemyCofigDataPath));

        gunConfigData =
            GetEquipDicConfig(ReadXML<Gun_Data>.ReadElements(ConstData.GunCofigDataPath));

    }

    /// <summary>
    /// 配置数据字典
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public Dictionary<int, Dictionary<int, Hero_Data>> GetRoleDicConfig(List<Hero_Data> list)
    {
        // Groups rows by id, then by level inside each id. A later row whose id and level already
        // exist is skipped, so the first one wins. For example, rows (1,1), (1,2), (1,1) give {1:
        // {1: first row, 2: second row}}.
        Dictionary<int,Dictionary<int, Hero_Data>> tem = new Dictionary<int, Dictionary<int, Hero_Data>>();
        for (int i = 0; i < list.Count; i++)
        {
            if (!tem.ContainsKey(list[i].id))
            {
                var dic = new Dictionary<int, Hero_Data>();
                dic.Add(list[i].level, list[i]);
                tem.Add(list[i].id, dic);
            }
            else
            {
                if (!tem[list[i].id].ContainsKey(list[i].level))
                    tem[list[i].id].Add(list[i].level, list[i]);
            }
        }
        return tem;
    }

    /// <summary>
    /// Same id-then-level grouping for monster rows; a duplicate keeps the first.
    /// </summary>
    public Dictionary<int, Dictionary<int, Monster_Data>> GetEnemyDicConf(List<Monster_Data> list)
    {
        Dictionary<int, Dictionary<int, Monster_Data>> tem = new Dictionary<int, Dictionary<int, Monster_Data>>();
        for (int i = 0; i < list.Count; i++)
        {
            if (!tem.ContainsKey(list[i].id))
            {
                var dic = new Dictionary<int, Monster_Data>();
                dic.Add(list[i].level, list[i]);
                tem.Add(list[i].id, dic);
            }
            else
            {
                if (!tem[list[i].id].ContainsKey(list[i].level))
                    tem[list[i].id].Add(list[i].level, list[i]);
            }
        }
        return tem;
    }

    /// <summary>
    /// Unlike the nested builders, a repeated item id here makes Add throw instead of being
    /// skipped.
    /// </summary>
    public Dictionary<int,Item_Data> GetItemDicConfig(List<Item_Data> list)
    {
        Dictionary<int, Item_Data> tem = new Dictionary<int, Item_Data>();
        for (int i =0;i < list.Count; i++)
        {
            tem.Add(list[i].id, list[i]);
        }
        return tem;
    }

    public Dictionary<int, GiftData> GetGiftDicConfig(List<GiftData> list)
    {
        Dictionary<int, GiftData> tem = new Dictionary<int, GiftData>();
        for (int i = 0; i < list.Count; i++)
        {
            tem.Add(list[i].id, list[i]);
        }
        return tem;
    }

    /// <summary>
    /// Same id-then-level grouping for gun rows; a duplicate keeps the first.
    /// </summary>
    public Dictionary<int,Dictionary<int, Gun_Data>> GetEquipDicConfig(List<Gun_Data> list)
    {
        Dictionary<int, Dictionary<int, Gun_Data>> tem = new Dictionary<int, Dictionary<int, Gun_Data>>();
        for (int i = 0; i < list.Count; i++)
        {
            if (!tem.ContainsKey(list[i].id))
            {
                var dic = new Dictionary<int, Gun_Data>();
                dic.Add(list[i].level, list[i]);
                tem.Add(list[i].id, dic);
            }
            else
            {
                if (!tem[list[i].id].ContainsKey(list[i].level))
                    tem[list[i].id].Add(list[i].level, list[i]);
            }
        }
        return tem;
    }

    /// <summary>
    /// The inner key is stars, not level, so rows that share id and stars keep only the first.
    /// </summary>
    public Dictionary<int ,Dictionary<int, StageProduce_Data>> GetStageProduceDicConf(List<StageProduce_Data> list)
    {
        Dictionary<int, Dictionary<int, StageProduce_Data>> tem = new Dictionary<int, Dictionary<int, StageProduce_Data>>();
        for (int i = 0; i < list.Count; i++)
        {
            if (!tem.ContainsKey(list[i].id))
            {
                var dic = new Dictionary<int, StageProduce_Data>();
                dic.Add(list[i].stars, list[i]);
                tem.Add(list[i].id, dic);
            }
            else
            {
                if (!tem[list[i].id].ContainsKey(list[i].stars))
                    tem[list[i].id].Add(list[i].stars, list[i]);
            }
        }
        return tem;
    }

    /// <summary>
    /// Entries are separated by ';' and each has five comma-separated fields. For example,
    /// "3,a,1,2,0.5;4,b,0,1,1" gives two items, the first with id 3, min 1, max 2 and rate 0.5. A
    /// trailing ';', a short entry or a non-numeric field throws.
    /// </summary>
    public List<ItemList> GetItemList(string s)
    {
        List<ItemList> list = new List<ItemList>();
        string[] one = s.Split(';');
        for(int i = 0;i < one.Length; i++)
        {
            string[] two = one[i].Split(',');
            ItemList item = new ItemList();
            item.id = int.Parse(two[0]);
            item.name = two[1];
            item.minNum = int.Parse(two[2]);
            item.maxNum = int.Parse(two[3]);
            item.achiveRate = float.Parse(two[4]);
            list.Add(item);
        }
        return list;
    }



    /// <summary>
    /// Reads a comma-separated TextAsset into a table keyed by first cell. The first line names the
    /// columns, and each later line maps the names of columns after the first to its cells. For
    /// example, header "id,hp" and line "7,50" give {"7": {"hp": "50"}}.
    /// </summary>
    public Dictionary<string, Dictionary<string, string>> ReadTxt(string path)
    {
        TextAsset txt = (TextAsset)Resources.Load(path,typeof(TextAsset));
        Dictionary<string, Dictionary<string, string>> dic = new Dictionary<string, Dictionary<string, string>>();
        // "\r"[0] is the char '\r'. The '\n' left at the start of each following line, and every
        // space, are stripped below.
        string[] lineArray = txt.text.Split("\r"[0]);
        if(lineArray.Length > 0)
        {
            string[] keyLines = lineArray[0].Replace("\r", string.Empty).Replace("\n", string.Empty).Replace(" ", string.Empty).Split(',');
            for(int i =1; i < lineArray.Length; i++)
            {
                Dictionary<string, string> diction = new Dictionary<string, string>();
                string[] currentLine = lineArray[i].Replace("\r", string.Empty).Replace("\n", string.Empty).Replace(" ", string.Empty).Split(',');
                // Skips blank pieces, such as the one after a final line break.
                if (currentLine[0] == string.Empty) continue;
                // Each line needs at least as many cells as the header, and a repeated first cell
                // makes dic.Add throw.
                for(int j =1; j < keyLines.Length;j++)
                {
                    diction.Add(keyLines[j], currentLine[j]);
                }
                dic.Add(currentLine[0], diction);
            }
        }
        Resources.UnloadAsset(txt);
        

        return dic;
    }


    

}
