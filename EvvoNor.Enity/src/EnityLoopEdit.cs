/*
 * Defines a loop node element that stores a binding string, a screen code and a background string,
 * none of which raise change notifications. Instances are tracked in the static All collection,
 * appended to by CreateEnity and replaced by Init. Init also registers each node with the form
 * stored under "FrmMessageBox".
 */
using JAppToolKit.Runtimes;
using EvvoNor.Contract;
using EvvoNor.Runtime;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 循环节点
    /// </summary>
    public class EnityLoopEdit : EnityControl
    {

        /// <summary>
        /// Replaced wholesale by Init, so nodes created before it are not kept.
        /// </summary>
        public static ObservableCollection<EnityLoopEdit> All = new ObservableCollection<EnityLoopEdit>();
        private string _binding;
        public string Binding
        {
            get { return _binding; }
            set { _binding = value; }
        }

        public override bool IsPanel
        {
            get
            {
                return true;
            }
        }

        public override string EnityName => "LoopEdit";

        public override void EnityAdd(EnityControl enobj) { }
        public override void EnityRemove(EnityControl enobj) { }
        /// <summary>
        /// The new modifier hides an inherited static Init; this version takes the loop-node list
        /// and makes it All.
        /// </summary>
        public static new void Init(ObservableCollection<EnityLoopEdit> list)
        {
            var note = EnitySetting.Forms["FrmMessageBox"];
            All = list;
            if (All.Count > 0)
            {
                foreach (var item in All)
                {
                    note.EnityActions.Add(item);
                }
            }
        }
        public override int EnityCount() { return 0; }
        /// <summary>
        /// Holds no children; EnityAll yields null, not an empty list.
        /// </summary>
        public override List<EnityControl> EnityAll() { return null; }

        /// <summary>
        /// Registers the new loop node before naming it, then binds it to its window and places it
        /// at the given position.
        /// </summary>
        public static EnityLoopEdit CreateEnity(double left, double top, string WinID)
        {
            EnityLoopEdit obj = new EnityLoopEdit();
            All.Add(obj);
            obj.Code = obj.CreateName();
            obj.WindowID = WinID;
            obj.EnityInitByCreate(left, top);
            return obj;
        }
        string _screenCode;
        public string ScreenCode
        {
            get { return _screenCode; }
            // Like Binding and Background, setting this announces nothing to bound views.
            set { _screenCode = value; }
        }
        string _background;
        public string Background
        {
            get { return _background; }
            set { _background = value; }
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public override EnityControl Clone()
        {
            EnityLoopEdit obj = new EnityLoopEdit();
            obj.CloneOwn(this);
            // The copy is made by CloneOwn and is not added to All.
            return obj;
        }
    }
}
