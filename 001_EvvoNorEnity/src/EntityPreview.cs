using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace EvvoNor.Enity
{
	/// <summary>
	/// 视频浏览
	/// </summary>
	public class EntityPreview : EnityControl, IActionSource, IEventTrigger
    {
		/// <summary>
		/// Shared registry of every preview control; Init replaces its contents rather than the
		/// collection, so bindings to All stay attached.
		/// </summary>
		public static ObservableCollection<EntityPreview> All = new ObservableCollection<EntityPreview>();

		/// <summary>
		/// Clears before copying, so items from an earlier load never linger; passing the same
		/// collection as All would leave it empty.
		/// </summary>
		public static void Init(ObservableCollection<EntityPreview> list)
		{
			All.Clear();
			foreach (var item in list)
			{
				All.Add(item);
			}
		}

		public string SourceCode
		{
			get;
			set;
		}

		public string SourceName
		{
			get;
			set;
		}

		#region 模型属性

		public string Chn
		{
			get;
			set;
		}

		public string Rtsp
		{
			get;
			set;
		}

		public string MainUrl
		{
			get;
			set;
		}

		/// <summary>
		/// Always reads true and ignores writes, so the backing _showName field has no effect here.
		/// </summary>
		public bool ShowName
		{
			get
			{
				return true;
			}
			set
			{ }
		}

        public ActionSourceType ActionType
        {
            get
            {
                return ActionSourceType.MEDIA;
            }
        }

		#endregion

		#region
		public override bool IsPanel
		{
			get
			{
				return true;
			}
		}

		public string BgImage
		{
			get;
			set;
		}
		#endregion


		public override string EnityName
        {
			get
			{
				return _enityName;
			}
		}
		string _enityName="新建视频浏览";
		
		//主画面URL
		string _mainUrl;
		string _sourceCode;
		string _sourceName;
		string _rtsp;
		//是否显示视频名称
		bool _showName = true;
		//视频别名
		string _alias;
		//用户私有属性
		PreviewModel _model = new PreviewModel();

		/// <summary>
		/// 模型类
		/// </summary>
		public PreviewModel Model
		{
			get
			{
				return _model;
			}
			set
			{
				_model = value;
			}
		}

		public string Code
		{
			get
			{
				// Function codes for this control are built by appending a model code to this
				// prefix, so renaming the control changes every code it exposes.
				return "previews." + this.Name;
			}
		}


		public override EnityControl Clone()
        {
			EntityPreview clone = new EntityPreview();
			clone.Name = Name;
			clone.WinID = WinID;
			clone.Left = Left;
			clone.Top = Top;
			clone.Width = Width;
			clone.Height = Height;
			clone.MainUrl = MainUrl;

			// The clone shares the same Model instance as the source, so the new Id below is also
			// seen by the original control.
			clone.Model = Model;

			// Model模型里Id索引需要调整成和实例控件一样，
			// 控件Clone()需要重算Id
			clone.Model.MediaSource.Id = Guid.NewGuid().ToString();
			return clone;
        }

		public override void EnityAdd(EnityControl enobj)
		{
		}

		public override List<EnityControl> EnityAll()
		{
			List<EnityControl> lt = new List<EnityControl>();
			return lt;
		}

		public override int EnityCount()
		{
			return 0;
		}

		public override void EnityRemove(EnityControl enobj)
		{
		}

		ObservableCollection<EnityAction> _selectedAction;
		/// <summary>
		/// 当前选择事件
		/// </summary>
		public ObservableCollection<EnityAction> SelectedAction 
		{ 
			get; 
			set; 
		}

		ObservableCollection<EnityAction> _dropedAction;
		/// <summary>
		/// 接收拖拽事件
		/// </summary>
		public ObservableCollection<EnityAction> DropedAction 
		{ 
			get; 
			set; 
		}

		public Dictionary<string, ObservableCollection<EnityAction>> GetActions()
		{
			Dictionary<string, ObservableCollection<EnityAction>> dic = new Dictionary<string, ObservableCollection<EnityAction>>();
			// The value may be null until SelectedAction is assigned; callers must handle a null
			// entry.
			dic.Add("视频浏览事件", SelectedAction);
			return dic;
		}

		public static EntityPreview CreateEnity(double left, double top ,string WinID)
        {
			EntityPreview en = new EntityPreview();
			en.Left = left;
			en.Top = top;
			// New controls start as a 160 by 160 square at the drop position.
			en.Width = 160;
			en.Height= 160;
			// The name is the fixed label plus a suffix from Util.GetName, and it also forms Code,
			// so it has to stay distinct per control.
			en.Name = "视频浏览" + Util.GetName("EntityPreview");
			en.WinID = WinID;
			en.Model = new PreviewModel();
			en.Model.MediaSource.Id = Guid.NewGuid().ToString(); 
			return en;
        }

		public List<EMFunctionInfo> GetFunctions()
		{
			List<EMFunctionInfo> Funcs = new List<EMFunctionInfo>();

			// A throwaway PreviewModel is created only to read its code suffixes; for a control
			// named "A" the open function code is "previews.A" followed by the Open suffix.
			Funcs.Add(CreateFunc("打开预览视频", Code + new PreviewModel().Code.Open,
				new[] { CreateFunparms("URL", "EvvoNor.Contract.DataType.PT") }));
			Funcs.Add(CreateFunc("关闭预览视频", Code + new PreviewModel().Code.Close));

			return Funcs;
		}
	}


};
