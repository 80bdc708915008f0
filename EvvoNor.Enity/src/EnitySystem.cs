/*
 * Holds server connection settings, an IP string and a port number, with a user list; all three
 * are plain get/set properties without validation, and Users starts null.
 */
using System.Collections.Generic;

namespace EvvoNor.Enity
{
    public class EnitySystem 
    {
        string _ServerIP;

        public string ServerIP
        {
            get { return _ServerIP; }
            set { _ServerIP = value; }
        }

        int _ServerPort;

        public int ServerPort
        {
            get { return _ServerPort; }
            set { _ServerPort = value; }
        }

        List<UserInfo> _Users;

        public List<UserInfo> Users
        {
            get { return _Users; }
            set { _Users = value; }
        }
    }
}
