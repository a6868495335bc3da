/*
 * Declares ad kinds and contracts for preloading ads, reading a no-ads status, showing one kind of
 * ad and showing, hiding or measuring a banner. This INoAdsStatus is read-only, unlike the
 * settable one in namespace Acme.
 */
using System;
using UnityEngine;

namespace Acme.Advertise
{
    [Serializable]
    public enum AdvertiseKind
    {
        None,
        Pause,
        Quit,
        Fullscreen,
        Video,
        Rewarded,
    }

    public interface IAdvertisePreload
    {
        void Preload();
        bool IsReady();
    }

    public interface INoAdsStatus
    {
        bool HasNoAds { get; }
    }

    public interface IAdvertiseProvider
    {
        AdvertiseKind Kind { get; }
        bool Show();
    }

    public interface IBannerProvider
    {
        void Show();
        void Hide();
        Vector2 Size();
    }
}
