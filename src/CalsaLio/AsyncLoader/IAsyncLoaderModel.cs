/*
 * Shows or hides a loading overlay; the overloads choose full fade and a custom hide duration.
 */
namespace CalsaLio.AsyncLoader
{
    public interface IAsyncLoaderModel
    {
        void TryShow(bool fullFade, float customHideDuration);
        void TryShow(bool fullFade = false);
        void TryShow(float customHideDuration);
        void TryHide();
    }
}
