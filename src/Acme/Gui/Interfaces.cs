/*
 * Small GUI lifecycle contracts. IUi shows and hides with completion callbacks, and IUx listens
 * and shows or hides without them; both can unlisten and unload, and IPrefab attaches to or
 * detaches from a parent.
 */
using UnityEngine;

namespace Acme.Gui
{
    public interface IListen
    {
        void Listen();
    }

    public interface IPrefab
    {
        void Attach(GameObject parent);
        void Detach();
    }

    public interface IUi : IUnlisten
    {
        void Show(System.Action onComplete);
        void Hide(System.Action onComplete);
        void Unload();
    }

    public interface IUnlisten
    {
        void Unlisten();
    }

    public interface IUx : IListen, IUnlisten
    {
        void Show();
        void Hide();
        void Unload();
    }
}
