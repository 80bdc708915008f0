/*
 * Defines a preplan-list control that carries only position, size and a business type. It has no
 * children, no actions and no functions. Init reads these controls from the container XML file.
 * The Info class describes the control to the designer, giving its name and a creation expression.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 预案列表
    /// </summary>
    public class EnityPreplanList : EnityControl 
    {
        /// <summary>
        /// Not a panel, which matches the no-op child methods further down.
        /// </summary>
        public override bool IsPanel
        {
            get { return false; }
        }

        /// <summary>
        /// Must stay equal to the name returned by EnityPreplanListInfo.
        /// </summary>
        public override string EnityName
        {
            get { return "PreplanList"; }
        }
        /// <summary>
        /// The clone receives its state through CloneOwn from the base class.
        /// </summary>
        public override EnityControl Clone()
        {
            EnityPreplanList obj = new EnityPreplanList();
            obj.CloneOwn(this);
            return obj;
        }

        public static void Init(ObservableCollection<EnityPreplanList> list)
        {
            string path = Util.TemplateConfig.DataDirectoryPath + Path.ContainerPath;
            // A missing file returns without error and adds nothing.
            if (!System.IO.File.Exists(path))
                return;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path);

            // Elements are matched at any depth, so nesting inside windows or panels does not
            // matter here. WindowID and PanelID are not set by this method.
            XmlNodeList nodes = doc.GetElementsByTagName("EnityPreplanList");
            for (int i = 0; i < nodes.Count; i++)
            {
                XmlNode node = nodes[i];
                string ID = node.Attributes.GetNamedItem("ID").Value;
                double Top = Convert.ToDouble(node.Attributes.GetNamedItem("Top").Value);
                double Left = Convert.ToDouble(node.Attributes.GetNamedItem("Left").Value);
                double Height = Convert.ToDouble(node.Attributes.GetNamedItem("Height").Value);
                double Width = Convert.ToDouble(node.Attributes.GetNamedItem("Width").Value);
                int BusinessType = Convert.ToInt32(node.Attributes.GetNamedItem("BusinessType").Value);               

                EnityPreplanList p = new EnityPreplanList();
                p.ID = ID;
                // The cast truncates toward zero. "12.7" becomes 12 and "-3.9" becomes -3.
                p.Top = (int)Top;
                p.Left = (int)Left;
                p.Height = (int)Height;
                p.Width = (int)Width;
                p.BusinessType = BusinessType;         

                // Appends to the caller's list only, not to All.
                list.Add(p);
            }
        }

        /// <summary>
        /// 业务类型
        /// </summary>
        public int BusinessType { get; set; }

        /// <summary>
        /// 所有预案列表数据
        /// </summary>
        public new static ObservableCollection<EnityPreplanList> All = new ObservableCollection<EnityPreplanList>();

        /// <summary>
        /// Declared with new, so it hides the base GetActions: this empty dictionary is returned
        /// only when the call is made through an EnityPreplanList reference.
        /// </summary>
        public new Dictionary<String, ObservableCollection<EnityAction>> GetActions()
        {
            Dictionary<String, ObservableCollection<EnityAction>> actions = new Dictionary<string, ObservableCollection<EnityAction>>();
            return actions;
        }

        /// <summary>
        /// Intentionally does nothing, as does EnityRemove, because this control holds no child
        /// controls.
        /// </summary>
        public override void EnityAdd(EnityControl enobj)
        {
        }

        public override void EnityRemove(EnityControl enobj)
        {
        }

        /// <summary>
        /// Returns null rather than an empty list, so callers must check before iterating.
        /// </summary>
        public override List<EnityControl> EnityAll()
        {
            return null;
        }

        public override int EnityCount()
        {
            return 0;
        }
    }

    /// <summary>
    /// 预案列表
    /// </summary>
    public class EnityPreplanListInfo : EnityControlInfo
    {
        public override bool IsPanel
        {
            get { return false; }
        }
        /// <summary>
        /// Marked as an entity even though it is not a panel.
        /// </summary>
        public override bool IsEntity
        {
            get { return true; }
        }

        public override string EnityName
        {
            get { return "PreplanList"; }
        }

        public override string EnityCreate
        {
            // Only a creation expression held as text. Nothing here evaluates it.
            get { return "new EnityPreplanList()"; }
        }

        
    }
}
