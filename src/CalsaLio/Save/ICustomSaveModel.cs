/*
 * Gets and sets custom objects by type; only GetCustom requires T to have a parameterless
 * constructor.
 */
namespace CalsaLio.Save
{
    public interface ICustomSaveModel
    {
        T GetCustom<T>() where T : new();
        void SetCustom<T>(T obj);
    }
}
