// Stand-in for the NX Open API (not NX): finds the object of a tag; the same tag always gives the
// same object, and a tag that names no object is an NXException.
namespace NXOpen.Utilities
{
    public static class NXObjectManager
    {
        public static TaggedObject Get(Tag tag)
        {
            return Model.Get(tag);
        }
    }
}
