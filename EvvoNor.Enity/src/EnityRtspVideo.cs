/*
 * Holds the settings of an RTSP video source as an entity control: a user name, password, URL and
 * number, each kept in a plain field behind a property with no checks. The type reports itself as
 * a panel, yet the child operations keep nothing: EnityAdd and EnityRemove do nothing, EnityCount
 * gives 0, and EnityAll, GetActions, EnityName and Clone give null. All is one static collection
 * shared across the process, and nothing here adds to it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace EvvoNor.Enity
{
    /// <summary>
    /// Rtsp实体
    /// </summary>
    public class EnityRtspVideo : EnityControl
    {
        /// <summary>
        /// Static, so every caller sees the same collection; this class never fills it itself.
        /// </summary>
        public static ObservableCollection<EnityRtspVideo> All = new ObservableCollection<EnityRtspVideo>();

        #region 私有变量
        private string userName;
        private string passWord;
        private string url;
        /// <summary>
        /// Stays 0 until Number is set.
        /// </summary>
        private int number;
        #endregion 私有变量


        /// <summary>
        /// 添加子容器
        /// </summary>
        /// <param name="enobj"></param>
        public override void EnityAdd(EnityControl enobj)
        {

        }

        /// <summary>
        /// 移除子容器
        /// </summary>
        /// <param name="enobj"></param>
        public override void EnityRemove(EnityControl enobj)
        {

        }

        /// <summary>
        /// 实体数量
        /// </summary>
        /// <returns></returns>
        public override int EnityCount()
        {
            // Always 0, which matches EnityAdd keeping no children.
            return 0;
        }


        /// <summary>
        /// 所有实体控件
        /// </summary>
        /// <returns></returns>
        public override List<EnityControl> EnityAll()
        {
            // Gives null rather than an empty list, so looping over the result without a null
            // check throws.
            return null;
        }

        /// <summary>
        /// 获取所有事件
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, ObservableCollection<EnityAction>> GetActions()
        {
            // Also null, so callers must check before reading any action.
            return null;
        }

        #region 属性
        /// <summary>
        /// 登录名
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        /// <summary>
        /// 密码
        /// </summary>
        public string PassWord
        {
            get { return passWord; }
            set { passWord = value; }
        }

        /// <summary>
        /// URL
        /// </summary>
        public string URL
        {
            get { return url; }
            set { url = value; }
        }

        /// <summary>
        /// 编号
        /// </summary>
        public int Number
        {
            get { return number; }
            set { number = value; }
        }

        #region EnityRtspVideo

        /// <summary>
        /// 是否窗口容器
        /// </summary>
        public override bool IsPanel
        {
            get { return true; }
        }

        #endregion EnityRtspVideo

        #region ISource 成员
        /// <summary>
        /// 实体名称
        /// </summary>
        public override string EnityName
        {
            get { return null; }
        }

        #endregion

        #endregion 属性

        #region ICloneable 成员

        public override EnityControl Clone()
        {
            // Gives null rather than a copy, so a caller that expects a duplicate gets nothing to
            // work on.
            return null;
        }

        #endregion
    }
}
