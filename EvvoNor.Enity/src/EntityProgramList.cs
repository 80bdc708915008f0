/*
 * A media-list panel control with playback events and callable functions. CreateEnity places a new
 * control at a point under a generated name, and Clone repeats that naming while copying only
 * window and geometry. Thirteen event collections, each created empty with the control, are
 * exposed by GetActions under display labels. GetFunctions builds fourteen function entries whose
 * codes join "medialists." plus the control name with suffixes read from a MedialistModel. A
 * static All collection, refilled by Init, holds the shared set of lists.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Collections.ObjectModel;

namespace EvvoNor.Enity
{
	/// <summary>
	/// 媒体列表
	/// </summary>

	[Serializable]
	public class EntityProgramList : EnityControl, IActionSource, IEventTrigger
    {

		#region 子类

		/// <summary>
		/// Shared by all callers; Init replaces its contents in place, so code bound to this same
		/// collection instance sees the change.
		/// </summary>
		public static ObservableCollection<EntityProgramList> All = new ObservableCollection<EntityProgramList>();

		/// <summary>
		/// A media list holds no child controls, so adding and removing do nothing, matching
		/// EnityAll and EnityCount.
		/// </summary>
		public override void EnityAdd(EnityControl enobj)
		{

		}

		public override void EnityRemove(EnityControl enobj)
		{

		}

		/// <summary>
		/// Clears All before copying. Passing All itself leaves it empty, since the loop then runs
		/// over the cleared collection.
		/// </summary>
		public static void Init(ObservableCollection<EntityProgramList> list)
		{
			All.Clear();
			foreach (var item in list)
			{
				All.Add(item);
			}
		}

		public override bool IsPanel
		{
			get
			{
				return true;
			}
		}
		#endregion

		/// <summary>
		/// EnityName returns this label; nothing in this class reassigns it.
		/// </summary>
		string _enityName = "媒体表";	
		string _devCode;
		string _bindVar;
		string _background;

		public override string EnityName
        {
			get
			{
				return _enityName;
			}
		}

		/// <summary>
		/// Example: a control named "B" yields "medialists.B", and GetFunctions appends each model
		/// suffix to it.
		/// </summary>
		public string Code
		{
			get
			{
				return "medialists." + this.Name;
			}
		}

		/// <summary>
		/// Always ProgramList, whatever the control's state.
		/// </summary>
		public ActionSourceType ActionType
		{
			get
			{
				return ActionSourceType.ProgramList;
			}
		}


		public override EnityControl Clone()
        {
			EntityProgramList clone = new EntityProgramList();
			// A name of its own, as CreateEnity gives, keeps the clone's Code and function codes apart.
			clone.Name = "媒体表" + Util.GetName("EntityProgramList");
			clone.WindowID = WindowID;
			clone.Left = Left;
			clone.Top = Top;
			clone.Width = Width;
			clone.Height = Height;
			// Only window and geometry are copied; DevCode, BindVar, Background, FontColor and all
			// event collections start unset on the clone.
			return clone;
        }

		/// <summary>
		/// Returns a new empty list on each call, so callers may change it without affecting the
		/// control.
		/// </summary>
		public override List<EnityControl> EnityAll()
		{
			List<EnityControl> lt = new List<EnityControl>();
			return lt;
		}

		public override int EnityCount()
		{
			return 0;
		}

		/// <summary>
		/// The casts truncate toward zero (12.7 becomes 12). Size is fixed at 160 by 160, and only
		/// position, size, name and window are set.
		/// </summary>
		public static EntityProgramList CreateEnity(double left, double top, string WinID)
        {
			EntityProgramList en = new EntityProgramList();
			en.Left = (int)left;
			en.Top = (int)top;
			en.Width = 160;
			en.Height= 160;
			en.Name = "媒体表" + Util.GetName("EntityProgramList");
			en.WindowID = WinID;
			return en;
        }

        public string DevCode { get; set; }
        public string BindVar { get; set; }

		public string Background
		{
			get; set;
		}

		public string FontColor
		{
			get; set;
		}

		ObservableCollection<EnityAction> _firstPageEvent;

		//媒体列表相关事件
		public ObservableCollection<EnityAction> FirstPageEvent
		{
			get;set;
		} = new ObservableCollection<EnityAction>();
		ObservableCollection<EnityAction> _previousPageEvent;
		public ObservableCollection<EnityAction> PreviousPageEvent
		{
			get; set;
		} = new ObservableCollection<EnityAction>();
		ObservableCollection<EnityAction> _nextPageEvent;
		public ObservableCollection<EnityAction> NextPageEvent
		{
			get; set;
		} = new ObservableCollection<EnityAction>();
		ObservableCollection<EnityAction> _lastPageEvent;
		public ObservableCollection<EnityAction> LastPageEvent
		{
			get; set;
		} = new ObservableCollection<EnityAction>();
		ObservableCollection<EnityAction> _fastforwardEvent;
		public ObservableCollection<EnityAction> FastforwardEvent
		{
			get; set;
		} = new ObservableCollection<EnityAction>();
		ObservableCollection<EnityAction> _backwardEvent;
		public ObservableCollection<EnityAction> BackwardEvent
		{
			get; set;
		} = new ObservableCollection<EnityAction>();
		ObservableCollection<EnityAction> _pauseEvent;
		public ObservableCollection<EnityAction> PauseEvent
		{
			get; set;
		} = new ObservableCollection<EnityAction>();
		ObservableCollection<EnityAction> _startEvent;
		public ObservableCollection<EnityAction> StartEvent
		{
			get; set;
		} = new ObservableCollection<EnityAction>();
		ObservableCollection<EnityAction> _positionEvent;
		public ObservableCollection<EnityAction> PositionEvent
		{
			get; set;
		} = new ObservableCollection<EnityAction>();
		ObservableCollection<EnityAction> _volumeUpEvent;
		public ObservableCollection<EnityAction> VolumeUpEvent
		{
			get; set;
		} = new ObservableCollection<EnityAction>();
		ObservableCollection<EnityAction> _volumeDNEvent;
		public ObservableCollection<EnityAction> VolumeDNEvent
		{
			get; set;
		} = new ObservableCollection<EnityAction>();
		ObservableCollection<EnityAction> _startProgramEvent;
		public ObservableCollection<EnityAction> StartProgramEvent
		{
			get; set;
		} = new ObservableCollection<EnityAction>();
		ObservableCollection<EnityAction> _volumeChangedEvent;
		public ObservableCollection<EnityAction> VolumeChangedEvent
		{
			get; set;
		} = new ObservableCollection<EnityAction>();

		/// <summary>
		/// Keys are the labels shown for each event and must stay unique, as Dictionary.Add throws
		/// on a repeated key.
		/// </summary>
		public Dictionary<string, ObservableCollection<EnityAction>> GetActions()
		{
			// A new dictionary is built on each call, but its values are the control's own
			// collections, so edits through it change the control's events.
			Dictionary<string, ObservableCollection<EnityAction>> dic = new Dictionary<string, ObservableCollection<EnityAction>>();
			dic.Add("媒体表首页事件", FirstPageEvent);
			dic.Add("媒体表上一页事件", PreviousPageEvent);
			dic.Add("媒体表下一页事件", NextPageEvent);
			dic.Add("媒体表末页事件", LastPageEvent);
			dic.Add("媒体表快进事件", FastforwardEvent);
			dic.Add("媒体表快退事件", BackwardEvent);
			dic.Add("媒体表暂停事件", PauseEvent);
			dic.Add("媒体表开始事件", StartEvent);
			dic.Add("媒体表定位事件", PositionEvent);
			dic.Add("媒体表音量增加事件", VolumeUpEvent);
			dic.Add("媒体表音量减小事件", VolumeDNEvent);
			dic.Add("媒体表开启节目事件", StartProgramEvent);
			dic.Add("媒体表音量改变事件", VolumeChangedEvent);
			return dic;
		}

		/// <summary>
		/// A single MedialistModel is created per call and used only for its code suffixes, so
		/// every entry shares the same prefix from Code.
		/// </summary>
		public List<EMFunctionInfo> GetFunctions()
		{
			var funcList = new List<EMFunctionInfo>();

			var medialist = new MedialistModel();

			// Open takes one URL parameter of type PT; close, play, pause, forward and backward
			// take none.
			funcList.Add(CreateFunc("媒体播放列表：打开", Code + medialist.Code.Open, new[] {
				CreateFunparms("URL", "EvvoNor.Contract.DataType.PT") }));
			funcList.Add(CreateFunc("媒体播放列表：关闭", Code + medialist.Code.Close));

			funcList.Add(CreateFunc("媒体播放列表：播放", Code + medialist.Code.Play));
			funcList.Add(CreateFunc("媒体播放列表：暂停", Code + medialist.Code.Pause));
			funcList.Add(CreateFunc("媒体播放列表：快进", Code + medialist.Code.Forward));
			funcList.Add(CreateFunc("媒体播放列表：快退", Code + medialist.Code.Backward));
			// Position and the volume value below are passed as FLOAT, while the start-program
			// index is INTEGER.
			funcList.Add(CreateFunc("媒体播放列表：定位", Code + medialist.Code.MovePosition, new[] {
				CreateFunparms("Position", "EvvoNor.Contract.DataType.FLOAT") }));
			funcList.Add(CreateFunc("媒体播放列表：音量增加", Code + medialist.Code.VolumeUp));
			funcList.Add(CreateFunc("媒体播放列表：音量减小", Code + medialist.Code.VolumeDown)); 
			funcList.Add(CreateFunc("媒体播放列表：音量改变", Code + medialist.Code.VolumeChange, new[] {
				CreateFunparms("Value", "EvvoNor.Contract.DataType.FLOAT") }));
			funcList.Add(CreateFunc("媒体播放列表：开启节目", Code + medialist.Code.Start, new[] {
				CreateFunparms("Index", "EvvoNor.Contract.DataType.INTEGER") }));

			funcList.Add(CreateFunc("媒体播放列表：刷新列表", Code + medialist.Code.Refresh));
			// PlayNext takes its own Url parameter of type PT, like open.
			funcList.Add(CreateFunc("媒体播放列表：播放下一个视频", Code + medialist.Code.PlayNext, new[] {
				CreateFunparms("Url", "EvvoNor.Contract.DataType.PT") }));

			//用户变量

			funcList.Add(CreateFunc("用户变量(网络媒体文件)：当前节目", Code + medialist.Code.CurProgram));

			return funcList;
		}
	}

};
