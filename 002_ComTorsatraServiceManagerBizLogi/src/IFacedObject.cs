/*
 * Object that can return its faces as one string.
 */
namespace Com.Torsatra.ServiceManager.BizLogic
{
    public interface IFacedObject
    {
        string GetFaces();
    }
}
