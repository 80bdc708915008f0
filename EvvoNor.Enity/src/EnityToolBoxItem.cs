/*
 * Holds one toolbox entry's name, tip text, image path and ToolBoxItemType as plain get/set
 * properties with no checks, so any value, null included, is stored as given.
 */
using System;

namespace EvvoNor.Enity
{
    public class EnityToolBoxItem
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _ToolBoxItemTip;
        public string ToolBoxItemTip
        {
            get { return _ToolBoxItemTip; }
            set { _ToolBoxItemTip = value; }
        }

        private string _imageUrl;
        public string ImageUrl
        {
            get { return _imageUrl; }
            set { _imageUrl = value; }
        }

        /// <summary>
        /// Type holds the enum's default value until it is set.
        /// </summary>
        private ToolBoxItemType _type;
        public ToolBoxItemType Type
        {
            get { return _type; }
            set { _type = value; }
        }
    }
}
