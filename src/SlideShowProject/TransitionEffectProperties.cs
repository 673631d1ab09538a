/*
 * Holds the duration, effect type and path for a slide transition, starting from a random effect
 * lasting 1.5 seconds with an empty path.
 */
using System;
using System.IO;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace SlideShowProject
{
    public class TransitionEffectProperties
    {
        public const TransitionEffectType DefaultType = TransitionEffectType.Random;
        public static readonly TimeSpan DefaultDuration = TimeSpan.FromSeconds(1.5);

        public TransitionEffectProperties()
        {
            Init();
        }

        /// <summary>
        /// Public so callers can reset an existing instance to the same values the constructor
        /// sets.
        /// </summary>
        public void Init()
        {
            this.Duration = DefaultDuration;
            this.Type = TransitionEffectType.Random;
            Path = "";
        }

        public TimeSpan Duration { get; set; }
        public TransitionEffectType Type { get; set; }
        public string Path { get; set; }
    }
}
