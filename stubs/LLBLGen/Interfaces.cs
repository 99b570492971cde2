// Stand-in for the LLBLGen Pro runtime library (SD.LLBLGen.Pro.ORMSupportClasses): only the members that the
// generated data layer and the program call, written from those callers. See README.md.
using System.Collections;

namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    /// <summary>A collection of entities.</summary>
    public interface IEntityCollection : IList
    {
    }
}
