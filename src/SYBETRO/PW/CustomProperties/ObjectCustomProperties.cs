namespace SYBETRO.PW.CustomProperties
{
    /// <summary>A custom property SYBETRO++ keeps on PolyWorks objects, by its name in PolyWorks.</summary>
    public sealed class ObjectCustomProperty
    {
        public ObjectCustomProperty(string name) => Name = name;

        public string Name { get; }
    }

    /// <summary>The custom properties SYBETRO++ writes on imported objects ("SYBETRO.xxx", as the macros read them).</summary>
    public static class ObjectCustomProperties
    {
        /// <summary>How the object is measured, e.g. "invdirection" (named with an L/R suffix).</summary>
        public static readonly ObjectCustomProperty MeasureStrategy = new ObjectCustomProperty("SYBETRO.MEASURE_STRATEGY");

        /// <summary>The local alignment the object is measured in; empty for the RPS system.</summary>
        public static readonly ObjectCustomProperty LocaAlignGroup = new ObjectCustomProperty("SYBETRO.LOCAL_ALIGN_GROUP");

        /// <summary>The set (group) an imported flush-and-gap object belongs to.</summary>
        public static readonly ObjectCustomProperty Set = new ObjectCustomProperty("SYBETRO.SET");

        /// <summary>The I++ inspection plan and task (piece) an object was imported from.</summary>
        public static readonly ObjectCustomProperty InspectionPlan = new ObjectCustomProperty("SYBETRO.INSPECTION_PLAN");

        public static readonly ObjectCustomProperty InspectionTask = new ObjectCustomProperty("SYBETRO.INSPECTION_TASK");
    }
}
