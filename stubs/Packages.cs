// Stand-ins of the outside packages the scripts use, which no registry serves: TextMeshPro (TMPro),
// DOTween (DG.Tweening), iTween, Touch Controls Kit, the Audience Network ad SDK and the standard assets'
// cross-platform input. Only the members the scripts call. The ad network is not rebuilt: loading
// reports success at once and showing prints a line.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        public string text = "";
    }
}

namespace DG.Tweening
{
    /// <summary>A value moving from where it was to its end over a duration in scaled time; 0 sets it at once.</summary>
    public class Tweener
    {
        internal static Tweener Start<T>(Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            var tween = new Tweener();
            T start = get();
            float elapsed = 0f;
            bool Step()
            {
                elapsed += Time.deltaTime;
                // Progress is linear here, unlike DOTween, whose default ease is OutQuad.
                float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
                set(lerp(start, end, t));
                return t < 1f;
            }
            if (duration <= 0f) Step();
            else Engine.tweens.Add(Step);
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) =>
            Tweener.Start(() => target.localPosition.x, x => { if (target) target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z); },
                endValue, duration, Mathf.Lerp);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            DOScale(target, new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Tweener.Start(() => target.localScale, s => { if (target) target.localScale = s; }, endValue, duration, Vector3.Lerp);

        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            Tweener.Start(() => target.color.a, a => { if (target) target.color = new Color(target.color.r, target.color.g, target.color.b, a); },
                endValue, duration, Mathf.Lerp);
    }
}

public static class iTween
{
    /// <summary>Draws a path in the editor only.</summary>
    public static void DrawPath(Transform[] path, Color color) { }
}

namespace TouchControlsKit
{
    public enum EActionEvent { Down }

    public static class TCKInput
    {
        static System.Collections.Generic.HashSet<string> pending = new System.Collections.Generic.HashSet<string>(), down = new System.Collections.Generic.HashSet<string>();

        /// <summary>Host: the action is down in the next frame.</summary>
        public static void Press(string action) => pending.Add(action);

        internal static void BeginFrame()
        {
            down = pending;
            pending = new System.Collections.Generic.HashSet<string>();
        }

        internal static void Reset() { pending.Clear(); down.Clear(); }

        public static bool GetAction(string actionName, EActionEvent actionEvent) => actionEvent == EActionEvent.Down && down.Contains(actionName);
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager { }
}

namespace AudienceNetwork
{
    public delegate void FBAdDidLoad();
    public delegate void FBAdDidFail(string error);
    public delegate void FBAdEvent();

    public enum AdSize { BANNER_HEIGHT_50 }

    public class RewardData
    {
        public string UserId;
        public string Currency;
    }

    /// <summary>What the three ad kinds share: an id, loading and disposal.</summary>
    public abstract class Ad
    {
        public string PlacementId { get; }
        protected bool disposed;

        protected Ad(string placementId) { PlacementId = placementId; }

        public void Register(GameObject gameObject) { }

        public void Dispose() => disposed = true;

        /// <summary>A disposed ad shows nothing; a shown one is closed by the viewer on the next frame.</summary>
        protected bool Shown(string kind, FBAdEvent impression, FBAdEvent closed)
        {
            if (disposed)
            {
                Debug.Log("Ad not shown: " + kind + " " + PlacementId + " is disposed");
                return false;
            }
            Debug.Log("Ad shown: " + kind + " " + PlacementId);
            impression?.Invoke();
            Engine.tweens.Add(() => { closed?.Invoke(); return false; });
            return true;
        }
    }

    public sealed class InterstitialAd : Ad
    {
        public FBAdDidLoad InterstitialAdDidLoad;
        public FBAdDidFail InterstitialAdDidFailWithError;
        public FBAdEvent InterstitialAdWillLogImpression, InterstitialAdDidClick, interstitialAdDidClose;

        public InterstitialAd(string placementId) : base(placementId) { }

        public bool LoadAd() { InterstitialAdDidLoad?.Invoke(); return true; }

        public bool Show() => Shown("interstitial", InterstitialAdWillLogImpression, interstitialAdDidClose);
    }

    public sealed class RewardedVideoAd : Ad
    {
        public FBAdDidLoad RewardedVideoAdDidLoad;
        public FBAdDidFail RewardedVideoAdDidFailWithError;
        public FBAdEvent RewardedVideoAdWillLogImpression, RewardedVideoAdDidClick, RewardedVideoAdDidClose, RewardedVideoAdDidSucceed, RewardedVideoAdDidFail;

        public RewardedVideoAd(string placementId, RewardData rewardData) : base(placementId) { }

        public bool LoadAd() { RewardedVideoAdDidLoad?.Invoke(); return true; }

        public bool Show() => Shown("rewarded video", RewardedVideoAdWillLogImpression, RewardedVideoAdDidClose);
    }

    public sealed class AdView : Ad
    {
        public FBAdDidLoad AdViewDidLoad;
        public FBAdDidFail AdViewDidFailWithError;
        public FBAdEvent AdViewWillLogImpression, AdViewDidClick;

        public AdView(string placementId, AdSize size) : base(placementId) { }

        public static implicit operator bool(AdView view) => !(view is null) && !view.disposed;

        public bool LoadAd() { AdViewDidLoad?.Invoke(); return true; }

        public bool Show(double y) { Debug.Log("Ad shown: banner " + PlacementId + " at " + y); return true; }
    }
}

namespace AudienceNetwork.Utility
{
    public static class AdUtility
    {
        public static double convert(double deviceSize) => deviceSize;
    }
}
