/*
 * A developer console. HandleCommand splits a command string on spaces and picks a branch by the
 * first word. A branch can dispatch a local chat event, hand a built scene message to RoleScene,
 * list local state, or call a Role* singleton with success and failure callbacks that only log.
 * Most branches check the argument count and that Role.Instance exists; unmatched words go to
 * Role.Instance.handleCmd. The logintest branch runs a chain of automated logins for generated
 * accounts, each started from the previous account's success callback, through the static name
 * queue and the lazily created LoginProxy.
 */
using System;
using System.Collections.Generic;
using hcore;
using UnityEngine;

public class ClientLogic {
    public static void HandleCommand(string cmd) {
        try {
            // param_list[0] is the command word, and the count includes it: "unequip 42" has
            // Length 2. Two spaces in a row give an empty token.
            string[] param_list = cmd.Split(' ');
            if (param_list[0] == "login") {
                if (param_list.Length != 3) { _onProcessed("参数错误!"); return; }
                _loginCheck(param_list[1], null, param_list[2]);
            }
            else if (param_list[0] == "close") {
                if (Role.Instance != null) {
                    Role.Instance.getProxy().GetSession().GetConnection().Close();
                }
            } else if (param_list[0] == "tc") {

                // Builds the ChatData locally and raises it as an E_Chat event; no chat call is
                // made.
                EventManager.DispatchEvent(new E_Chat(new ChatData { message="20181223:3/156235486",sender_uuid=123,gender=1,name="周岚",chat_type=2, message_type=2 }));
            } else if (param_list[0] == "tc1") {

                // param_list[1] is the whole message, so it must be a single word; the receiver is
                // the current role.
                EventManager.DispatchEvent(new E_Chat(new ChatData { message = param_list[1], sender_uuid =123, gender = 1, name = "吴昊", receiver_uuid = Role.Instance.Uuid, chat_type = 1 }));
            } else if (param_list[0] == "tc2") {

                EventManager.DispatchEvent(new E_Chat(new ChatData { message = param_list[1], sender_uuid = Role.Instance.Uuid, gender = 1, name = "郑凯", chat_type = 2 }));
            } else if (param_list[0] == "entercopy") {
                // Copy scene entry and exit are driven by hand-built messages passed to
                // RoleScene.sendSimulationMessage.
                RoleScene.Instance.sendSimulationMessage(new MsgOpenCopyScene(3, new List<long>()));
            } else if (param_list[0] == "leavecopy") {
                RoleScene.Instance.sendSimulationMessage(new MsgLeaveCopyScene());
            }else if (param_list[0] == "listrolepackage") {
                Role role = Role.Instance;
                if (role == null) { _onProcessed("玩家未登录!"); return; }

                // Prints every package item as JSON through Item.toString, one log line each.
                foreach (Item item in RolePackage.Instance.getAllItems()) {
                    _onProcessed(item.toString());
                }
            }
            else if (param_list[0] == "unequip") {
                Role role = Role.Instance;
                if (role == null) { _onProcessed("玩家未登录!"); return; }
                if (param_list.Length != 2) { _onProcessed("参数错误!"); return; }

                RoleAvatar.Instance.unequip(role.Uuid, long.Parse(param_list[1]), 
                    delegate (long unequip_item) {
                        _onProcessed("取消装备成功!");
                    },
                    delegate (runtime_exception e) {
                        _onProcessed("取消装备失败!" + e.what_);
                    });
            }
            else if (param_list[0] == "listequip") {
                Role role = Role.Instance;
                if (role == null) { _onProcessed("玩家未登录!"); return; }

                // Lists only the equipped items from the avatar's uuid-keyed dictionary, not the
                // whole package.
                foreach (Item item in RoleAvatar.Instance.getEquipItems().Values) {
                    _onProcessed(item.toString());
                }
            }
            else if (param_list[0] == "getavatar") {
                Role role = Role.Instance;
                if (role == null) { _onProcessed("玩家未登录!"); return; }

                _onProcessed(Serializer.ToJson(typeof(Avatar), RoleAvatar.Instance.getAvatar()));
            }
            else if (param_list[0] == "chat") {
                // Six values follow the command word: byte, byte, message text, long, byte and
                // int; an empty string is passed between the last two.
                if (param_list.Length != 7) { _onProcessed("参数错误!chat"); return; }
                
                Role role = Role.Instance;
                if (role == null) { _onProcessed("玩家未登录!"); return; }

                RoleChat.Instance.chat(byte.Parse(param_list[1]), 
                                        byte.Parse(param_list[2]), 
                                        param_list[3], 
                                        long.Parse(param_list[4]), 
                                        byte.Parse(param_list[5]), "", int.Parse(param_list[6]),
                    delegate {
                    _onProcessed("聊天成功!");
                }, delegate (runtime_exception e) {
                    _onProcessed("聊天失败!" + e.what_);
                });
            }
            else if (param_list[0] == "loadRank") {
                if (param_list.Length != 4) { _onProcessed("参数错误!loadRank"); return; }

                Role role = Role.Instance;
                if (role == null) { _onProcessed("玩家未登录!"); return; }

                // Three ints follow the command word; the success callback receives the rank list,
                // total count, own rank and score, but only logs.
                RoleRank.Instance.loadRanks(int.Parse(param_list[1]),
                                        int.Parse(param_list[2]),
                                        int.Parse(param_list[3]),
                    delegate (List<RankData> rankList, int totalNum, int myRank, int myScore) {
                        _onProcessed("查看排行榜成功!");
                    }, delegate (runtime_exception e) {
                        _onProcessed("查看排行榜失败!" + e.what_);
                    });
            }
            else if (param_list[0] == "requestaddfriend") {
                if (param_list.Length != 2) { _onProcessed("参数错误!"); return; }

                Role role = Role.Instance;
                if (role == null) { _onProcessed("玩家未登录!"); return; }

                RoleFriend.Instance.requestAddFriend(long.Parse(param_list[1]),
                    delegate {
                        _onProcessed("发送邀请成功!");
                    }, delegate (runtime_exception e) {
                        // This failure is logged as the whole exception serialised to JSON rather
                        // than just what_.
                        _onProcessed("发送邀请失败!" + Serializer.ToJson(e.GetType(), e));
                    });
            }
            else if (param_list[0] == "responseaddfriend") {
                if (param_list.Length != 3) { _onProcessed("参数错误!"); return; }

                Role role = Role.Instance;
                if (role == null) { _onProcessed("玩家未登录!"); return; }

                // bool.Parse accepts "true" or "false" in any letter case and throws on anything
                // else.
                RoleFriend.Instance.responseAddFriend(long.Parse(param_list[1]), bool.Parse(param_list[2]),
                    delegate {
                        _onProcessed("回应成功!");
                    }, delegate (runtime_exception e) {
                        _onProcessed("回应失败!" + e.what_);
                    });
            }
            else if (param_list[0] == "delfriend") {
                if (param_list.Length != 2) { _onProcessed("参数错误!"); return; }

                Role role = Role.Instance;
                if (role == null) { _onProcessed("玩家未登录!"); return; }

                RoleFriend.Instance.delFriend(long.Parse(param_list[1]),
                    delegate {
                         _onProcessed("删除好友成功!");
                    }, delegate (runtime_exception e) {
                         _onProcessed("删除好友失败!" + e.what_);
                    });
            }
            else if (param_list[0] == "delblacklist") {
                if (param_list.Length != 2) { _onProcessed("参数错误!"); return; }

                Role role = Role.Instance;
                if (role == null) { _onProcessed("玩家未登录!"); return; }

                RoleFriend.Instance.delBlackList(long.Parse(param_list[1]),
                    delegate {
                        _onProcessed("删除黑名单成功!");
                    }, delegate (runtime_exception e) {
                        _onProcessed("删除黑名单失败!" + e.what_);
                    });
            }
            else if (param_list[0] == "listfriend") {
                Role role = Role.Instance;
                if (role == null) { _onProcessed("玩家未登录!"); return; }

                // Each friend is printed as its uuid and the name in friendData; the blacklist
                // branch below prints the same way.
                foreach (FriendData data in RoleFriend.Instance.FriendDatas.Values) {
                    _onProcessed("uuid=" + data.uuid + ",name=" + data.friendData.name);
                }
            }
            else if (param_list[0] == "listblacklist") {
                Role role = Role.Instance;
                if (role == null) { _onProcessed("玩家未登录!"); return; }

                foreach (FriendData data in RoleFriend.Instance.BlackListDatas.Values) {
                    _onProcessed("uuid=" + data.uuid + ",name=" + data.friendData.name);
                }
            }
            else if (param_list[0] == "sign") {
                if (param_list.Length != 1) { _onProcessed("参数错误!loadRank"); return; }

                Role role = Role.Instance;
                if (role == null) { _onProcessed("玩家未登录!"); return; }

                RoleOtherThing.Instance.sign(
                    delegate {
                        _onProcessed("签到成功!");
                    }, 
                    delegate (runtime_exception e) {
                        _onProcessed("签到失败！" + e.what_);
                    });
            } else if (param_list[0] == "switchLine") {
                if (param_list.Length != 3) { _onProcessed("参数错误!"); return; }

                Role role = Role.Instance;
                if (role == null) { _onProcessed("玩家未登录!"); return; }
            }
            else if (param_list[0] == "createroom") {
                // _checkLogined counts the command word, so 6 means five values: three ints, a
                // name and a bool; a second, empty string and a new NetBuffer(32) are added.
                if (!_checkLogined(param_list, 6)) {
                    return;
                }

                RoleRoom.Instance.createRoom(int.Parse(param_list[1]),
                                            int.Parse(param_list[2]),
                                            int.Parse(param_list[3]),
                                            param_list[4],
                                            "",
                                            bool.Parse(param_list[5]),
                                            new NetBuffer(32),
                    delegate(){
                        _onProcessed("创建房间成功!");
                    }, delegate (runtime_exception e){
                        _onProcessed("创建房间失败!" + e.what_);
                    });
            }
            else if (param_list[0] == "enterroom"){
                if (!_checkLogined(param_list, 2)) {
                    return;
                }
            }
            else if (param_list[0] == "queryroomlist") {

            }
            else if (param_list[0] == "leaveroom") {
                if (!_checkLogined(param_list)) {
                    return;
                }

                RoleRoom.Instance.leaveRoom(
                     delegate () {
                         _onProcessed("离开房间成功!");
                     }, delegate (runtime_exception e) {
                         _onProcessed("离开房间失败!" + e.what_);
                     });
            }
            else if (param_list[0] == "god") {
                // Sends a fixed addimpact command down the same handleCmd path that unmatched
                // words use.
                Role.Instance.handleCmd("addimpact 5173");
            }
            else if (param_list[0] == "god2")
            {
                Role.Instance.handleCmd("addimpact 5174");
            }
            else if (param_list[0] == "useitem") {
                // Two ints follow the command word; the current role is the target.
                if (!_checkLogined(param_list, 3)) {
                    return;
                }
                RolePackage.Instance.useItem(int.Parse(param_list[1]),int.Parse(param_list[2]),Role.Instance.Uuid, -1,-1,
                     delegate() {
                         _onProcessed("使用成功!");
                     }, delegate (runtime_exception e) {
                         _onProcessed("使用失败!" + e.what_);
                     });
            }
            else if (param_list[0] == "logintest") {
                if (param_list.Length != 2) { _onProcessed("参数错误!" + param_list[0]); return; }
                // A count N gives N-1 generated accounts (see _createLoginTestRes).
                _createLoginTestRes(int.Parse(param_list[1]));
            }
            else {
                if (Role.Instance != null) {
                    // An unmatched word is passed whole to handleCmd only when a role exists;
                    // otherwise it is dropped without output.
                    Role.Instance.handleCmd(cmd);
                }
            }
        } catch (runtime_exception e) {
            // Only runtime_exception is caught and logged; other exception types, such as parse
            // errors from int.Parse, leave HandleCommand.
            _onProcessed("exception caught!" + e.ToString());
        }
    }

    /// <summary>
    /// Queue of account names still to log in; _loginNextCheckList takes from the front.
    /// </summary>
    private static List<string> _loginNameList = new List<string>();

    private static void _createLoginTestRes(int count) {
        // Both switches are turned off for the test logins, and nothing here turns them back on.
        hcore.NetworkSystem.ReuseOutgoingConnection = false;
        DranetixLoginUtils.UseCoroutine = false;

        _loginNameList.Clear();
        // Starts at 1 and stops before count: count 3 gives test1 and test2, while count 1 or less
        // gives none and the chain ends at once.
        for (int i = 1; i < count; ++i) {
            _loginNameList.Add("test" + i);
        }

        _loginNextCheckList();
    }

    private static void _loginNextCheckList() {
        if (_loginNameList.Count > 0) {
            // Passes itself as the callback, so each account's successful game-server login starts
            // the next one. A failure at any step stops the chain, because the callback is never
            // reached.
            _loginCheck(_loginNameList[0], _loginNextCheckList);
            _loginNameList.RemoveAt(0);
        }
    }

    public static LoginProxy LoginProxy { 
        get {
            // Created on first access and cached in the static field, so all test logins share one
            // LoginProxy.
            if (_loginProxy == null) {
                _loginProxy = (LoginProxy)hcore.System.Instance.CreateProxy("Login", IdentityGenerator.generateIdInZone<LoginInterface>(0));
            }
            return _loginProxy;
        } 
    }
    private static LoginProxy _loginProxy;

    private static void _loginCheck(string loginname, System.Action callback, string code = "123456") {
        // Step one is a verify-code login for the account: the first delegate logs the returned
        // code, and the second continues with the open id and key.
        DranetixLoginInterface.LoginByVerifyCode(loginname, code, "", delegate (int ret) {
            _onProcessed("oauth login " + loginname + " ret:" + ret);
        }, delegate (string openid, string openkey, bool verifiycard) {

            _onProcessed("oauth login " + loginname + " success!");

            // The open id and key are stored on the LoginLogic singleton before LoadRoleList runs.
            var loginLogic = Singleton<LoginLogic>.instance;
            loginLogic.openId = openid;
            loginLogic.openKey = openkey;

            Callback<List<RoleData>> roleLoaded = delegate (List<RoleData> roles) {
                // loginImp logs a role uuid in through the login server and then the hall server;
                // the existing-role and new-role paths below both use it.
                Action<long> loginImp = delegate (long uuid) {
                    // login login server
                    _onProcessed("start login " + loginname + " by login server!");
            
                    LoginProxy.login(openid, openkey, BasePlatform.instance.platform, BasePlatform.instance.osType, BasePlatform.instance.subPlatform,
                        uuid, LogicConst.ApkVersion, -1,
                        delegate (string accesstoken, int hallId) {

                            // create hall proxy
                            IdentityGenerator.ServerId = hallId;

                            ClientHallProxy hall = (ClientHallProxy) hcore.System.Instance.CreateProxy("ClientHall", IdentityGenerator.generateIdInServer<ClientHallInterface>(0));
                            ClientLoginData clientLogin = new ClientLoginData(uuid, accesstoken, PlayerData.ClientId);

                            // login hall server
                            _onProcessed("start login " + loginname + " by game server!");
                            // Each test login opens its own client session, which the role proxy
                            // then reuses.
                            Session session = new SessionImp(SessionEndpointType.SET_CLIENT, new Addr());
                            hall.SetSession(session);
                            hall.login(clientLogin, -1, 
                                delegate (RoleProxy playerProxy, LoginData loginData, int roleId, int newLineId) {
                                    _onProcessed("login " + loginname + " at game server success!");
                                    // The role proxy takes over the hall's session before
                                    // postLogin, and only then does the chain callback run.
                                    playerProxy.SetSession(hall.GetSession());
                                    Singleton<LoginLogic>.instance.InitRole(playerProxy, loginData, roleId, newLineId);
                                    playerProxy.postLogin();

                                    if (callback != null) {
                                        callback();
                                    }
                                }, 
                                delegate (runtime_exception e) {
                                    _onProcessed("login " + loginname + " at game server failed！" + Serializer.ToJson(e.GetType(), e));
                                });
                        }, delegate(runtime_exception e) {
                            _onProcessed("login " + loginname + " at login server failed！" + Serializer.ToJson(e.GetType(), e));
                        });
                };

                _onProcessed("load " + loginname + " role list success!");
                // With existing roles, only the first is used, and its zone id is set before
                // logging in.
                if (roles.Count != 0) {
                    IdentityGenerator.ZoneId = roles[0].zoneId;
                    loginImp(roles[0].uuid);
                } else {
                    // create role
                    _onProcessed(" " + loginname + " start create role!");

                    // 如果没有角色，则创建一个默认角色
                    LoginProxy.createRole(openid, openkey, BasePlatform.instance.platform, BasePlatform.instance.osType, BasePlatform.instance.subPlatform,
                        loginname, 2, 0, "", new List<int>{ 201100001, 202100001, 203100001, 204100001 }, new List<byte>(),
                        delegate (long uuid) {

                            _onProcessed(" " + loginname + " create role success!");
                            loginImp(uuid);
                        }, delegate (runtime_exception e) {
                            _onProcessed(" " + loginname + " create role failed!" + Serializer.ToJson(e.GetType(), e));
                        });
                }
            };

            // The whole chain above starts when the role list has loaded.
            Singleton<LoginLogic>.instance.LoadRoleList(roleLoaded);
        } );
    }

    // 执行条件判定，如果满足条件则继续，以下情况则返回false:
    // 1.如果参数个数不符合，返回false
    // 2.玩家未登录，返回false
    private static bool _checkLogined(string[] param_list, int param_num = 1) {
        // param_num counts the command word too, so the default of 1 means no arguments.
        if (param_list.Length != param_num) {
            _onProcessed("参数错误!" + param_list[0]); return false;
        }

        Role role = Role.Instance;
        if (role == null) {
            _onProcessed("玩家未登录!"); return false;
        }
        return true;
    }

    private static void _onProcessed(string msg) {
        // All console output goes to the LogicLog info log.
        LogSystem<LogicLog>.Info(msg);
    }
}
