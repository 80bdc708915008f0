/*
 * A video preview panel control that the editor places, copies and wires to events and callable
 * functions. CreateEnity builds a new control at a point with a generated name, a fresh model and
 * a new GUID, and Clone copies window, geometry, main URL and model under a new name and GUID. A
 * static All collection, refilled by Init, holds the shared set of previews.
 */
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
		public static ObservableCollection<EntityPreview> All = new ObservableCollection<EntityPreview>();

		/// <summary>
		/// Clears All before copying. Passing All itself leaves it empty, since the loop then runs
		/// over the cleared collection.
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
		/// 是否显示视频名称，默认显示
		/// </summary>
		public bool ShowName
		{
			get
			{
				return _showName;
			}
			set
			{ _showName = value; }
		}

        public ActionSourceType ActionType
        {
            get
            {
                return ActionSourceType.Previewer;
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


		/// <summary>
		/// Returns the label set where _enityName is declared; nothing in this class reassigns it.
		/// </summary>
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
				// Example: a control named "A" yields "previews.A", the prefix that GetFunctions
				// extends with each suffix.
				return "previews." + this.Name;
			}
		}


		/// <summary>
		/// Properties not copied here (SourceCode, SourceName, Chn, Rtsp, BgImage, ShowName) take
		/// their defaults on the clone, so ShowName is true and SelectedAction is a new empty
		/// collection.
		/// </summary>
		public override EnityControl Clone()
        {
			EntityPreview clone = new EntityPreview();
			// A name of its own, as CreateEnity gives, keeps the clone's Code and function codes apart.
			clone.Name = "视频浏览" + Util.GetName("EntityPreview");
			clone.WindowID = WindowID;
			clone.Left = Left;
			clone.Top = Top;
			clone.Width = Width;
			clone.Height = Height;
			clone.MainUrl = MainUrl;

			// The clone keeps the source type (device or RTSP) of the original.
			clone.Model = Model;

			// Model模型里Id索引需要调整成和实例控件一样，
			// 控件Clone()需要重算Id
			clone.ID = Guid.NewGuid().ToString();
			return clone;
        }

		/// <summary>
		/// A preview holds no child controls, so add and remove do nothing and EnityAll and
		/// EnityCount report none.
		/// </summary>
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
		} = new ObservableCollection<EnityAction>();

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
			// The dictionary is new on each call but holds the control's own SelectedAction
			// collection, so actions added through it land on the control.
			dic.Add("视频浏览事件", SelectedAction);
			return dic;
		}

		public static EntityPreview CreateEnity(double left, double top ,string WinID)
        {
			EntityPreview en = new EntityPreview();
			// The casts truncate toward zero, e.g. 12.7 becomes 12 and -3.6 becomes -3.
			en.Left = (int)left;
			en.Top = (int)top;
			en.Width = 160;
			en.Height= 160;
			en.Name = "视频浏览" + Util.GetName("EntityPreview");
			en.WindowID = WinID;
			en.Model = new PreviewModel();
			en.ID = Guid.NewGuid().ToString(); 
			return en;
        }

		public List<EMFunctionInfo> GetFunctions()
		{
			List<EMFunctionInfo> Funcs = new List<EMFunctionInfo>();

			// A throwaway media model is created only to read its code suffixes; for a control
			// named "A" the open function code is "previews.A" followed by the Open suffix.
			Funcs.Add(CreateFunc("打开预览视频", Code + new MedialistModel().Code.Open,
				new[] { CreateFunparms("URL", "EvvoNor.Contract.DataType.PT") }));
			// Close takes no parameters, unlike open, which expects one URL of type PT.
			Funcs.Add(CreateFunc("关闭预览视频", Code + new MedialistModel().Code.Close));

			return Funcs;
		}
	}


};
