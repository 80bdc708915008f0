/*
 * A tag for marked items, compared by its TypeValue string. SliderA and SliderL are shared
 * instances, and new UIType("SliderA") equals SliderA.
 */
namespace EvvoNor.Enity
{
    /// <summary>
    /// 标注的界面类型，按类型值（如 "Knob"、"SliderA"）比较
    /// </summary>
    public class UIType
    {
        /// <summary>
        /// 滑条（A）
        /// </summary>
        public static readonly UIType SliderA = new UIType("SliderA");
        /// <summary>
        /// 滑条（L）
        /// </summary>
        public static readonly UIType SliderL = new UIType("SliderL");

        public UIType(string typeValue)
        {
            TypeValue = typeValue;
        }

        /// <summary>
        /// 类型值
        /// </summary>
        public string TypeValue { get; private set; }

        public static bool operator ==(UIType a, UIType b)
        {
            // Two nulls are equal and one null is not; otherwise Equals decides.
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(UIType a, UIType b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            UIType other = obj as UIType;
            // Uses ordinal string comparison, so "slidera" does not match "SliderA"; an object
            // that is not a UIType is never equal.
            return !ReferenceEquals(other, null) && other.TypeValue == TypeValue;
        }

        public override int GetHashCode()
        {
            // Matches Equals: equal TypeValues give equal hashes, and a null TypeValue hashes to
            // 0.
            return TypeValue == null ? 0 : TypeValue.GetHashCode();
        }
    }
}
