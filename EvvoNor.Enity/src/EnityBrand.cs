namespace EvvoNor.Enity
{
   /// <summary>
   /// A device brand identified by its code and described by a display string.
   /// </summary>
   public class EnityBrand
    {
       
        /// <summary>
        /// 厂家标识
        /// </summary>
        public string Describe { get; set; }


        /// <summary>
        /// 厂家编码
        /// </summary>
        public string Code { get; set; }

    }
}
