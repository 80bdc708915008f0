namespace EvvoNor.Enity
{
   /// <summary>
   /// A site entry holding only its ID and name as public fields.
   /// </summary>
   public class EnityBigScreenModel
    {
        /// <summary>
        /// 站点ID
        /// </summary>
        public string ID;

        /// <summary>
        /// 站点名称
        /// </summary>
        public string Name;
    }
}
