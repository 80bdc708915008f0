namespace EvvoNor.Enity
{
    /// <summary>
    /// 工程画布数据：名称、画布大小、方向（H 横屏 / V 竖屏）和是否自动选分辨率，
    /// 名称与大小就是工程的 Name / DevWidth / DevHeight
    /// </summary>
    public class ZppData
    {
        /// <summary>
        /// Holds no state of its own; every property reads and writes the project directly.
        /// </summary>
        private readonly EnityProject project;

        public ZppData(EnityProject project)
        {
            this.project = project;
        }

        public string Name
        {
            get { return project.Name; }
            set { project.Name = value; }
        }

        /// <summary>
        /// Maps to DevWidth despite its name.
        /// </summary>
        public int CanvasWidget
        {
            get { return project.DevWidth; }
            set { project.DevWidth = value; }
        }

        public int CanvasHeight
        {
            get { return project.DevHeight; }
            set { project.DevHeight = value; }
        }

        public string CanvasVerType
        {
            get { return project.CanvasVerType; }
            set { project.CanvasVerType = value; }
        }

        public bool IsAutoSelectScreen
        {
            get { return project.IsAutoSelectScreen; }
            set { project.IsAutoSelectScreen = value; }
        }
    }
}
