/*
 * Creates Item instances by table category. ItemFactoryManager is a singleton that maps each
 * (Type, SubType) pair from Table_Item to a registered ItemFactory. Its constructor first builds
 * an ItemFactoryRegistry. CreateItem then looks up the item's row and asks the matching factory
 * for a new instance. The manager also stores a size for each package type.
 */
using System;
using System.Collections.Generic;
using hcore;

namespace ItemFactories {
    abstract class ItemFactory {
        public abstract Item CreateItem();
    }
}

namespace ItemFactoryManagement {
    using ItemFactories;

    class ItemFactoryManager : Singleton<ItemFactoryManager> {
        public ItemFactoryManager() {
            // The registry is not kept, so only its construction matters.
            new ItemFactoryRegistry();
        }

        /// <summary>
        /// 工厂模式构造相应道具实例
        /// </summary>
        public Item CreateItem(int item_id) {
            Table_Item itemTable = Table_Item.getById(item_id);
            if (itemTable == null) {
                LogSystem<LogicLog>.Error("item table not found!" + item_id);
                // A missing table row and a missing factory both log an error and return null, so
                // callers must check for null.
                return null;
            }

            ItemFactory factory = null;
            // A row with Type 3 and SubType 2 uses the factory registered under (3, 2). The item
            // is returned as the factory built it; nothing here calls init.
            if (_item_factory_list_.TryGetValue(new KeyValuePair<int, int>(itemTable.Type, itemTable.SubType), out factory)) {
                return factory.CreateItem();
            }
            LogSystem<LogicLog>.Error("item factory not found!" + item_id);
            return null;
        }

        /// <summary>
        /// 注册相应道具工厂
        /// </summary>
        public void RegisterFactory(int item_type, int item_sub_type, ItemFactory factory) {
            ItemFactory tmp = null;
            // The first factory registered for a pair wins; later ones are logged and ignored.
            if (_item_factory_list_.TryGetValue(new KeyValuePair<int, int>(item_type, item_sub_type), out tmp)) {
                LogSystem<LogicLog>.Error("item factory registried! item_type=" + item_type + ", item_sub_type=" + item_sub_type);
                return;
            }

            _item_factory_list_[new KeyValuePair<int, int>(item_type, item_sub_type)] = factory;
        }

        public void SetPackageSize(int package_type, int package_size) {
            _package_size_[package_type] = package_size;
        }

        public int GetPackageSize(int package_type) { 
           int size;
           // A package type that was never set gives 0.
           _package_size_.TryGetValue(package_type, out size);
            return size;
        }

        /// <summary>
        /// 物品类别作为工厂的键:{物品总类，物品类目(金币类，钻石类),工厂实例}
        /// </summary>
        Dictionary<KeyValuePair<int, int>, ItemFactory> _item_factory_list_ = new Dictionary<KeyValuePair<int, int>, ItemFactory>();

        /// <summary>
        /// 背包大小
        /// </summary>
        Dictionary<int, int> _package_size_ = new Dictionary<int, int>();
    }
}
