//------------------------------------------------
// 公用常量定义
//------------------------------------------------
using UnityEngine;

/// <summary>
/// 事件回调函数，每个事件触发的消息定义处理回调函数
/// </summary>
/// <param name="message"> 消息内容 </param>
public delegate void MessageEvent(Message message);

/// <summary>
/// Passes the new state before the old one, both as EnumObjectState values.
/// </summary>
public delegate void StateChangedEvent(object sender, EnumObjectState newState, EnumObjectState oldState);
/// <summary>
/// id发生变化时的处理回调
/// </summary>
/// <param name="sender">事件发送者</param>
/// <param name="newId">新id</param>
/// <param name="oldId">旧id</param>
public delegate void NumberChangedEvent(object sender, object newNumber, object oldNumber);
/// <summary>
/// 控件触屏事件处理回调
/// </summary>
/// <param name="_listener">触发响应的控件</param>
/// <param name="_args">事件参数</param>
/// <param name="_params">事件基本参数</param>
public delegate void OnTouchEventHandle(GameObject _listener, object _args, params object[] _params);

#region 战斗
/// <summary>
/// 脚本的执行状态
/// </summary>
public enum GameState
{
	/// <summary>
	/// 运行游戏逻辑脚本
	/// </summary>
	Logic,
	/// <summary>
	/// 选择战机
	/// </summary>
	ChooseGun,
	/// <summary>
	/// 暂停游戏逻辑脚本
	/// </summary>
	Pause,
	/// <summary>
	/// 游戏运行
	/// </summary>
	GameRun,

    /// <summary>
    /// 游戏加载
    /// </summary>
    Loading,
    /// <summary>
    /// 游戏胜利
    /// </summary>
    Win,
    /// <summary>
    /// 游戏失败
    /// </summary>
    Failed
}

/// <summary>
/// 角色状态 
/// </summary>
public enum EnemyState
{
	/// <summary>
	/// Idle is fixed at 0 and the rest count up from it, so inserting a member shifts every later
	/// value.
	/// </summary>
	Idle = 0,
	Walk,
	Run,
	Attack,
    Skill,
	Hurt,
    Dead,
    /// <summary>
    /// 出场表演
    /// </summary>
    ComeState,
    SpecialComeState,
    OilEnemyWalk,
    OilEnemyIdle,
    WakeUp,
    Climb,
    Roll,
    Destroy,
    Provaction,
    ComeInState,
    Relax
}

/// <summary>
/// 角色类型 
/// </summary>
public enum RoleType
{
	Player,
	Enemy
}

public enum RoadForwardType
{
	Normal,
	Up,
	Down,
}

public enum RoleMoveState
{
	Move,
	Stop,
}

public enum RoleStopType
{
	DoEvent,
	DoHurt,
	HaveFrontEnemy,
	DoDead, 
}

public enum ChapterType
{
    NormalChapter,
    BossChapter,
    PetChapter
}

public enum EventType
{
    CameraRotate,
    MoveBack,
    CreatEnemy,
    Stop,
    Relive,
}

public enum EventEnemyType
{
    Stop,
    ChangeState,
    Relive,
}

public enum MonsterId
{
    prisoner,
    mummy,
    elite,
    boy,
    FemaleZombies,
    FemaleZombieII,
    Nurse,
    butcher,
    ConstructionWorkers,
    DOC,
    Boss0,
    Boss1
}

public enum EnemyType
{
    NormalEnemy,
    OilEnemy,
    NurseEnemy,
    ButcherEnemy,
    Boss0,
    /// <summary>
    /// AllEnemy is set far apart at 10000, so it cannot collide with a value for a single enemy
    /// kind.
    /// </summary>
    AllEnemy = 10000
}

public enum SceneItemType
{
    Gold,
    Hp
}

/// <summary>
/// 是谁发射的子弹
/// </summary>
public enum SelfType
{
	Player,
	Enemy,
}

/// <summary>
/// 受伤类型
/// </summary>
public enum HurtType
{
	/// <summary>
	/// Numbering starts at 1, so HurtType3 is 4 and no member has the default value 0.
	/// </summary>
	HurtType0 = 1,
	HurtType1,
	HurtType2,
	HurtType3,
}

public enum GoodType
{
	Equipment,
	Goods,
    Other
}
#endregion	

#region 枪械
/// <summary>
/// 玩家使用什么枪
/// </summary>
public enum GunType
{
	AR,
	SG,
	HG,
	Sword = 0,
	Shotgun = 1,
	AK47 = 3,
	TwoGun = 4,
	CaptureGun = 5,
	Sickle = 7,
	Sicker = 8,
	KnifeGun = 9,
	SmallGrenade = 10,
	Grenade = 11,
}

public enum GunState
{
	Idle,
	Shoot,
	ShowPre,
	ShowOver,
    RefreshBullet,
    ShootReady
}

public enum CrossType
{
    十字,
    交叉,
    圆,
    花
}
#endregion	

#region UI界面
/// <summary>
/// UI界面动画类型
/// </summary>
public enum EnumUIShowAnimStyle
{
	/// <summary>
	/// 无动画
	/// </summary>
	Normal = 0,
	/// <summary>
	/// 中心慢慢放大
	/// </summary>
	CenterScaleBigNormal = 1,
	/// <summary>
	/// The four slide styles keep explicit values 2 to 5, so reordering them does not change their
	/// numbers.
	/// </summary>
	TopToSlide = 2,
	DownToSlide = 3,
	LeftToSlide = 4,
	RightToSlide = 5,
}
#endregion

#region UI界面
/// <summary>
/// UI界面
/// </summary>
public enum EnumUIType
{
    /// <summary>
    /// None is -1, outside the panel range. Explicit values stop at 13 and the rest continue by
    /// one, so TaskPanel is 14, TurntablePanel 16, AwardPagePanel 19 and TextPanel 24.
    /// </summary>
    None = -1,

    PanelMain = 1,

    /// <summary>
    /// 加载界面
    /// </summary> 
    PanelLoading = 2,

    /// <summary>
    /// 游戏内界面
    /// </summary>
    GamePanel = 3,
    /// <summary>
    /// 游戏内界面顶部
    /// </summary>
    Top = 4,
    /// <summary>
    /// 游戏内界面底部
    /// </summary>
    Underframe = 5,

    /// <summary>
    /// 枪界面
    /// </summary>
    SelectGunPanel = 6,
    /// <summary>
    /// 角色升级
    /// </summary>
    RoleupgradePanel = 7,
    /// <summary>
    /// 七日签到界面
    /// </summary>
    SevenDaySignInPagePanel = 8,

    /// <summary>
    /// 选关界面
    /// </summary>
    ChoiceLevelPanel = 9,

    /// <summary>
    /// Opened by the turntable when a paid spin lacks 5 diamonds.
    /// </summary>
    GoldLackPagePanel = 10,

    GunSkinPanel = 11,

    GunStorePagePanel = 12,

    GunUpgradePanel = 13,
    /// <summary>
    /// task interface
    /// </summary>
    TaskPanel,

    TrueGunColumnPagePanel,

    /// <summary>
    /// turntable panel
    /// </summary>
    TurntablePanel,

    GoldAndDiamondShopPanel,

    /// <summary>
    /// level model panel
    /// </summary>
    LevelModelPanel,
    /// <summary>
    /// award panel
    /// </summary>
    AwardPagePanel,

    WinPanel,

    LostPanel,

    RelivePanel,

    PanelTutorial,

    TextPanel
}

/// <summary>
/// All values are negative; the revive and success entries sit at -101 and -201, apart from the
/// small ones.
/// </summary>
public enum VedioWatchPos
{
    ReviveVideo = -101,
    ShopVideo = -1,
    SelectAotemanVideo = -2,
    GoldTanChuanVideo = -3,
    DiamondTanChuanVideo = -4,
    SuccessVideo = -201
}

public enum PromotionPos
{
    NONE,
    /// <summary>
    /// NONE is 0 and the other three follow as 1 to 3.
    /// </summary>
    封面,
    失败,
    胜利
}

public enum PromotionType
{
    Icon,      //是Icon
    Banner     //是Banner
}

public enum ThirdVedioWatchPos
{
    HomeEnterVideo,
    PanelMain,
    GamePause,
    PanelSelectRole,
    PanelSelectChapter,
    /// <summary>
    /// PanelSuccess jumps to 101 and PanelFailed to 201, while the entries before them are 0 to 4.
    /// </summary>
    PanelSuccess = 101,
    PanelFailed = 201
}

public enum TeachEnum
{
    /// <summary>
    /// Numbered from Start = 0, so Start2 is 11, ChangGun 13 and UpGun 15.
    /// </summary>
    Start, Play,Fight,Slider,ChangeBullit,Back,GunStore,ARBtn,GoldBuy,UseGun,SelecetGunLan,Start2,Play2,
    ChangGun, ChoiceGun, UpGun
}
#endregion

#region 商品表
/// <summary>
/// 添加物品种类ID
/// </summary>
public enum ItemIdEnum
{
    /// <summary>
    /// 钻石道具
    /// </summary>
    ZuanShi = 1,
    /// <summary>
    /// 金币道具
    /// </summary>
    JinBi,
    /// <summary>
    /// 体力道具
    /// </summary>
    TiLi,
    /// <summary>
    /// 跳过关卡道具
    /// </summary>
    GuanKa,
    /// <summary>
    /// 星之尘道具
    /// </summary>
    XingZhiChen,
    /// <summary>
    /// Numbering from ZuanShi = 1 continues by one, so AoTeShuiJing is 6, ShopVideoJinBi 19 and
    /// ShopVideoZuanShi 20; the last two give the video gift amounts through ReturnGetShopNum.
    /// </summary>
    AoTeShuiJing,
    /// <summary>
    /// 雷影仙枪
    /// </summary>
    LYX,

    /// <summary>
    /// 假的圣剑1
    /// </summary>
    Sword0_0,
    /// <summary>
    /// 假的圣剑2
    /// </summary>
    Sword0_1,
    /// <summary>
    /// 假的圣剑3
    /// </summary>
    Sword0_2,
    Sword1,
    Sword2,

    /// <summary>
    /// 2万金币
    /// </summary>
    JinBi20000,

    /// <summary>
    /// 6.5万金币
    /// </summary>
    JinBi65000,

    /// <summary>
    /// 15万金币
    /// </summary>
    JinBi150000,

    /// <summary>
    /// 165钻石（免视频）
    /// </summary>
    ZuanShi165,

    /// <summary>
    /// 715钻石（免视频）
    /// </summary>
    ZuanShi715,

    /// <summary>
    /// 1500钻石（免视频）
    /// </summary>
    Zuanshi1500,
    /// <summary>
    /// 视频金币
    /// </summary>
    ShopVideoJinBi,

    /// <summary>
    /// 视频钻石
    /// </summary>
    ShopVideoZuanShi,

}
#endregion

/// <summary>
/// 奖励类型
/// </summary>
public enum AwardType
{
    /// <summary>
    /// 购买金币
    /// </summary>
    BuyGold = 0,
    /// <summary>
    /// 购买钻石
    /// </summary>
    BuyDiamond = 1,
    /// <summary>
    /// 看视频获取金币
    /// </summary>
    WatchVideoGetGold = 2,
    /// <summary>
    /// 看视频获取钻石
    /// </summary>
    WatchVideoGetDiamond = 3,
    /// <summary>
    /// 购买枪械
    /// </summary>
    GetGun = 4,
    /// <summary>
    /// 转盘
    /// </summary>
    AwardInTurntable = 5,
    /// <summary>
    /// 购买皮肤
    /// </summary>
    GetSkin = 6,
    /// <summary>
    /// 金币and钻石
    /// </summary>
    GoldAndDiam = 7,

    /// <summary>
    /// Set by wheel sector 3, which opens no award panel.
    /// </summary>
    None = 8
}

public enum TimeValue
{
	/// <summary>
	/// 时间
	/// </summary>
	time,
	/// <summary>
	/// 速度
	/// </summary>
	speed
}
/// <summary>
/// 已定义的UI事件类型
/// </summary>
public enum EnumTouchEventType
{
	// 点击
	OnClick,
	// 按下
	OnDown,
	// 抬起
	OnUp,
	// 进入
	OnEnter,
	// 退出
	OnExit,
}

/// <summary>
/// Both states in StateChangedEvent use this type; None is 0, so a default value reads as None.
/// </summary>
public enum EnumObjectState
{
	/// <summary>
	/// 空状态
	/// </summary>
	None,
	/// <summary>
	/// 初始化
	/// </summary>
	Initial,
	/// <summary>
	/// 正在加载
	/// </summary>
	Loading,
	/// <summary>
	/// 以加载完，正常运行状态
	/// </summary>
	Ready,
	/// <summary>
	/// 禁用
	/// </summary>
	Disabled,
	/// <summary>
	/// 正在关闭
	/// </summary>
	Closing,
}
