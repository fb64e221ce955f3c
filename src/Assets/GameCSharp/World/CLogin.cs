/*
 * Drives the client side of login: credential checks, registration and the enter-game request are
 * each passed on to NetLogin. A successful check stores the name and id and then sends the
 * enter-game request straight away. One shared instance is created on first use by Instance() and
 * dropped by Destroy().
 */
using System;

namespace Assets.GameCSharp.World {
    //登录流程
    //连接
    //登录、注册
    //进入游戏
    //选角色
    //游戏


    internal class CLogin {
        private static CLogin m_instance = null;
        private String m_Name;          //角色名
        private String m_OpenID;        //服务器分配的id;

        /// <summary>
        /// Creates the instance on first call; after Destroy() the next call builds a fresh one
        /// with no stored name or id.
        /// </summary>
        public static CLogin Instance() {
            if (m_instance == null) {
                m_instance = new CLogin();
            }

            return m_instance;
        }

        public static void Destroy() { m_instance = null; }

        //1、请求检测角色名字
        public void CheckPwd(String name, String pwd) {
            NetLogin.C2S_Checkpwd(name, pwd);
        }

        //请求注册
        public void Register(string userName, string pwd)
        {
            NetLogin.C2S_Rregister(userName, pwd);
        }

        //请求进入游戏
        public void Entergame(string userName, string openID)
        {
            Utility.Log("c2sEnterGame: " + userName + ": " + openID);
            Utility.Log("Entergame socket fd:" + SGNetWork.Instance().getSocketFD());
            NetLogin.C2S_Entergame(userName, openID);
        }
        //3、登录失败
        public void EnterFaild() { }


        //2、校验通过，开始游戏 server
        public void CheckSucc(String name, String openID) {

            // A null or empty name or id is logged and the method returns without storing anything
            // or sending the enter-game request.
            if (name == null || name.Length < 1 || openID == null || openID.Length < 1) {
                Utility.Log("s2cchecksucc  name " + name + "  openID  " + openID);
                return;
            }

            m_Name = name;
            m_OpenID = openID;

            //进入游戏  client -C2S->server
            Entergame(name, openID);
        }

        //2、校验失败
        public void CheckFaild() { }

        public void Release() {
            m_OpenID = null;
            m_Name = null;
        }
    }
}//namespace Assets.GameCSharp.World
