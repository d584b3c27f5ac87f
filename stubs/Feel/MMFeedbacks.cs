// Stand-in for Feel (MoreMountains.Feedbacks): MMFeedbacks plays, in order, the MMFeedback components of
// its list (by default those on its own object); each feedback does its part in CustomPlayFeedback.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MoreMountains.Feedbacks
{
    public class MMFeedbacks : MonoBehaviour
    {
        public List<MMFeedback> Feedbacks = new List<MMFeedback>();

        public void Initialization() { Initialization(gameObject); }

        /// <summary>Gathers the feedbacks on this object when none are listed.</summary>
        public void Initialization(GameObject owner)
        {
            if (Feedbacks.Count == 0) Feedbacks.AddRange(GetComponents<MMFeedback>());
        }

        public void PlayFeedbacks() { PlayFeedbacks(transform.position); }

        public void PlayFeedbacks(Vector3 position, float attenuation = 1.0f)
        {
            Initialization(gameObject);
            foreach (var f in Feedbacks) f.Play(position, attenuation);
        }
    }

    public abstract class MMFeedback : MonoBehaviour
    {
        public bool Active = true;

        public void Play(Vector3 position, float attenuation = 1.0f)
        {
            if (Active && isActiveAndEnabled) CustomPlayFeedback(position, attenuation);
        }

        protected abstract void CustomPlayFeedback(Vector3 position, float attenuation = 1.0f);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class FeedbackPathAttribute : Attribute
    {
        public readonly string Path;
        public FeedbackPathAttribute(string path) { Path = path; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class FeedbackHelpAttribute : Attribute
    {
        public readonly string HelpText;
        public FeedbackHelpAttribute(string helpText) { HelpText = helpText; }
    }
}
