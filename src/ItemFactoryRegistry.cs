/*
 * Building one creates seven per-family registry objects; none is kept, so whatever work they do
 * happens in their constructors.
 */
using hcore;

/// <summary>
/// 道具应用注册器
/// </summary>
public class ItemFactoryRegistry {

    public ItemFactoryRegistry() {
        // 装饰品信息注册器
        new ClothItemRegistry();
        // 金币钻石道具信息
        new MoneyItemRegistry();
        // 鲜花道具信息
        new FlowerItemRegistry();
        // 公仔道具信息
        new GongziItemRegistry();
        // 游戏道具
        new GameItemRegistry();
        // 性别卡道具信息
        new SexItemRegistry();
        // 泡泡泥道具信息
        new NjdjNianNianItemRegistry();

    }
}
