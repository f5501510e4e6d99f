/*
 * Building one creates seven per-family registry objects; they are held only in locals, so
 * whatever work they do happens in their constructors.
 */
using hcore;

/// <summary>
/// 道具应用注册器
/// </summary>
public class ItemFactoryRegistry {

    public ItemFactoryRegistry() {
        // 装饰品信息注册器
        ClothItemRegistry cloth_reg = new ClothItemRegistry();
        // 金币钻石道具信息
        MoneyItemRegistry money_reg = new MoneyItemRegistry();
        // 鲜花道具信息
        FlowerItemRegistry flower_reg = new FlowerItemRegistry();
        // 公仔道具信息
        GongziItemRegistry gongzi_reg = new GongziItemRegistry();
        // 游戏道具
        GameItemRegistry game_reg = new GameItemRegistry();
        // 性别卡道具信息
        SexItemRegistry sex_reg = new SexItemRegistry();
        // 泡泡泥道具信息
        NjdjNianNianItemRegistry nnd_reg = new NjdjNianNianItemRegistry();

    }
}
