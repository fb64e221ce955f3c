/// <summary>
/// What a CCommandDlg button does when clicked (CCommandDlg.ButtonClicked).
/// </summary>
public enum CommandType
{
    /// <summary>
    /// Members are numbered from 0 in declaration order, so inserting or reordering one changes the
    /// number of every member after it.
    /// </summary>
    Create,                 //放置新建筑
    CreateCancel,           //取消放置
    Info,                   //油田信息
    Mosque,                 //清真寺
    BlackShop,              //黑市
    OilBank,                //银行
    CamelGame,              //骆驼赛马
    DealMarket,             //交易所
    PersonMarket,           //人才市场
    University,             //大学
    FutureDeal,             //期货
    Guild,                  //公会
    Carnie,                 //嘉年华
    Obstacle,               //清除障碍
    UpProduct,              //用卡加产
    Upgrade,                //升级
    UpgradeCancel,          //取消升级
    UpgradeImmediately,     //立即升级
    UpTimeCD,               //用卡减CD
    Remould,                //改装
    Dismantle,              //拆除
    ChangeDir,              //改向
    ClearImmediately,       //立即完成
    UpProductImmediately,   //立即加产
    ParalysisState,         //清除瘫痪
    DamageState,            //清除损坏
    StrikeState,            //清除罢工
    BdInfo,                 //建筑信息
    SpecialBd,              //特殊建筑
    Return,                 //返回
    InUpProduct,            //加产中
}
