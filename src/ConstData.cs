/*
 * Shared constants: layer indices looked up by name, one-bit masks built from them, collider tag
 * strings and resource paths for the configuration tables. The static initializers run when
 * ConstData is first used.
 */
using UnityEngine;

public class ConstData
{
   
    public static int DefaultLayer= LayerMask.NameToLayer("Default");

    public static int PlayerLayer = LayerMask.NameToLayer("Player");

    public static int GroundLayer= LayerMask.NameToLayer("Ground");

    public static int EnemyLayer= LayerMask.NameToLayer("Enemy");

    public static int TriggerLayer = LayerMask.NameToLayer("Trigger");


    /// <summary>
    /// Each mask sets only its layer's bit. For example, layer 8 gives 1 &lt;&lt; 8 = 256, which
    /// lets a physics query test just that layer.
    /// </summary>
    public static LayerMask DefaultLayerMask = (1 << DefaultLayer);

    public static LayerMask PlayerLayerMask = (1 << PlayerLayer);

    public static LayerMask GroundLayerMask = (1 << GroundLayer);

    public static LayerMask EnemyLayerMask = (1 << EnemyLayer);

    public static LayerMask TriggerLayerMask = (1 << TriggerLayer);

    public static string HeadTag = "Head";

    public static string GroundTag = "Ground";

    public static string IronTag = "Iron";

    public static string OilBoxTag = "OilBox";

    public static string  BarrelTag= "Barrel";

    public static string BookTag = "Book";

    public static string GlassTag = "Glass";

    public static string BoLiTag = "boli";

    public static string SceneItemTag = "SceneItem";

    public const string RoleCofigDataPath = "ConfigData/Hero_Data";
    public const string EnemyCofigDataPath = "ConfigData/Monster_Data";
    public const string ItemCofigDataPath = "ConfigData/Item_Data";
    public const string GunCofigDataPath = "ConfigData/Gun_Data";
    public const string StageProduceCofigDataPath = "ConfigData/StageProduce_Data";

    public const string GiftCofigDataPath = "ConfigData/Gift_Data";

    public const string PrefabPath = "/Resources/Prefab";

}
