/// <summary>
/// Each constant is a fixed position in Language.text; every language record must hold its texts in
/// this same order.
/// </summary>
public class LanguageIndex
{
    public const int SheZhi = 0;//设置
    public const int YinYue = 1;//音乐
    public const int ShengYin = 2;//音效
    public const int ChongZhiJiaoXue = 3;//重置教学
    public const int GuanYuWoMen = 4;//关于我们
    public const int GengDuoJingPin = 5;//更多精品
    public const int KaiShiYouXi = 6;//开始游戏
    public const int ShangDian = 7;//商店
    public const int ChengJi = 8;//成绩
    public const int ZanTing = 9;//暂停
    public const int LouCeng = 10;//楼层
    public const int JinBi = 11;//金币
    public const int JiXu = 12;//继续
    public const int JiuYuan = 13;//救援
    public const int JieSuan = 14;//结算
    public const int QuDeRenWu = 15;//取得任务
    public const int ZengQiang = 16;//增强
    /// <summary>
    /// Sits between the other indices like them and occupies position 17.
    /// </summary>
    public const int BianJie = 17;
    public const int JueSe = 18;//角色
    public const int DianJiJieSuo = 19;//点击解锁
    public const int DianJiShengJi = 20;//点击升级
    public const int DianJiDingZhi = 21;//点击定制
    public const int ChaoJiJinBi = 22;//超级金币
    public const int ChaoJiJinBiShuoMing = 23;//超级金币说明
    public const int PanYanTouKui = 24;//盘岩头盔
    public const int TouKuiShuoMing = 25;//盘岩头盔说明
    public const int TouKuiDingZhi = 26;//盘岩头盔定制
    public const int TouKuiDingZhiShuoMing = 27;//盘岩头盔定制说明
    public const int CiTie = 28;//瓷贴
    public const int CiTieShuoMing = 29;//瓷贴说明
    public const int HuoJianBeiBao = 30;//火涧背包
    public const int HuoJianBeiBaoShuoMing = 31;//火涧背包说明
    public const int JieZuXianDeng = 32;//结足险登
    public const int JieZuXianDengShuoMing = 33;//结足险登说明
    public const int PingBuQingYun = 34;//平步青云
    public const int PingBuQingYunShuoMing = 35;//平步青云说明
    public const int DianJiGouMai = 36;//点击购买
    public const int ShenMiNanZi = 37;//神秘男子
    public const int ShenMiNanZiShuoMing = 38;//神秘男子说明
    public const int ZhengZaiShiYong = 39;//正在使用
    public const int ShenMiNvZi = 40;//神秘女子
    public const int ShenMiNvZiShuoMing = 41;//神秘女子说明
    /// <summary>
    /// Jumps to 97 while the others stop at 41, so any text array used with this index needs at
    /// least 98 entries or the lookup throws.
    /// </summary>
    public const int RenWuWanCheng = 97;
}


public class Language
{
    /// <summary>
    /// Indexed by the LanguageIndex constants.
    /// </summary>
    public string[] text;
}
