// Stand-in for the ad network's banner: no network and no drawing, it keeps whether a banner is up.
using UnityEngine;
using Zenject;

namespace Acme.Advertise
{
    public class BannerStandIn : IBannerProvider
    {
        // A standard phone banner, in pixels.
        private static readonly Vector2 BannerSize = new Vector2(320f, 50f);

        public bool IsShown { get; private set; }

        public void Show()
        {
            Set(true);
        }

        public void Hide()
        {
            Set(false);
        }

        public Vector2 Size()
        {
            return BannerSize;
        }

        private void Set(bool shown)
        {
            if (IsShown != shown)
            {
                IsShown = shown;
                Debug.Log(shown ? "Banner: shown" : "Banner: hidden");
            }
        }
    }

    // The host scene adds this installer to its context next to the game's own.
    public class AdsInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.BindInterfacesAndSelfTo<BannerStandIn>().AsSingle();
        }
    }
}
