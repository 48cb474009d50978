// Stand-in for Spine's Unity runtime: the skeleton draws nothing; its animation state keeps what is queued.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        public readonly List<(int track, string name, bool loop, float delay)> queued = new();
        public void AddAnimation(int trackIndex, string animationName, bool loop, float delay) =>
            queued.Add((trackIndex, animationName, loop, delay));
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : UnityEngine.Component { public AnimationState AnimationState = new(); }
}
