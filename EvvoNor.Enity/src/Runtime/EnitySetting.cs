/*
 * Keeps per-form runtime settings in one static collection. Looking up a form name creates its
 * FormSetting on first use and returns the same object after that. Each setting carries the
 * controls of that form that take part in actions.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using EvvoNor.Enity;

namespace EvvoNor.Runtime
{
    /// <summary>
    /// 运行时窗体设置:每个窗体(如"FrmMessageBox")登记其上的控件实体
    /// </summary>
    public static class EnitySetting
    {
        private static readonly FormSettingCollection _forms = new FormSettingCollection();

        public static FormSettingCollection Forms
        {
            get { return _forms; }
        }
    }

    /// <summary>
    /// 按窗体名取设置,第一次取时建立
    /// </summary>
    public class FormSettingCollection
    {
        private readonly Dictionary<string, FormSetting> forms = new Dictionary<string, FormSetting>();

        public FormSetting this[string formName]
        {
            get
            {
                // The lock makes the check and the add one step, so concurrent first lookups of
                // the same name share a single FormSetting.
                lock (forms)
                {
                    FormSetting form;
                    // Any name, including a misspelled one, yields an empty setting; a null name
                    // throws ArgumentNullException.
                    if (!forms.TryGetValue(formName, out form))
                    {
                        form = new FormSetting(formName);
                        forms.Add(formName, form);
                    }
                    return form;
                }
            }
        }
    }

    /// <summary>
    /// 一个窗体的设置
    /// </summary>
    public class FormSetting
    {
        private readonly ObservableCollection<EnityControl> _enityActions = new ObservableCollection<EnityControl>();

        public FormSetting(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }

        /// <summary>
        /// 窗体上参与动作的控件
        /// </summary>
        public ObservableCollection<EnityControl> EnityActions
        {
            // The collection is fixed for each setting: callers can change its contents but cannot
            // replace it.
            get { return _enityActions; }
        }
    }
}
