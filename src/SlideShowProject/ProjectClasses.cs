/*
 * Models a slide show in memory: a project owns an ordered slide list, and each slide keeps a back
 * reference to that list plus its display settings. Timing is derived, not stored: a slide starts
 * at the sum of the durations before it, and the project lasts the sum of all durations. A slide
 * finds its position by searching its list, so the back reference must name the list that holds
 * it, which CreateSlideItem and ShuffleItems both keep true.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace SlideShowProject
{
    public class SlideItem
    {
        public SlideItem(SlideList ASlideList)
        {
            SlideList = ASlideList;
            SlideProperties = new SlideProperties();
        }

        /// <summary>
        /// With durations 5 s and 3 s, the third slide starts at 8 s. A slide without a list, or
        /// missing from it, has Index -1 and starts at zero.
        /// </summary>
        public TimeSpan CalcTransitionPosition()
        {
            TimeSpan Result = TimeSpan.Zero;
            if (SlideList != null) {
                for (int i = 0; i < Index; i++)
                    Result = Result + SlideList[i].SlideProperties.Duration;
            }
            return Result;
        }

        public SlideList SlideList { get; set; }

        public int Index
        {
            get
            {
                // IndexOf searches by reference equality on every read, so the cost grows with the
                // list length.
                return (SlideList != null) ? SlideList.IndexOf(this) : -1;
            }
        }

        public SlideItem NextSlideItem
        {
            get
            {
                int i = Index;
                return (SlideList != null && i < SlideList.Count - 1) ? SlideList[i + 1] : null;
            }
        }

        public SlideItem PrevSlideItem
        {
            get
            {
                int i = Index;
                return (SlideList != null && i > 0) ? SlideList[i - 1] : null;
            }
        }

        public string ImageFilePath { get; set; }

        public string Caption { get; set; }

        public SlideProperties SlideProperties { get; set; }
    }

    public class SlideProperties
    {
        public const AdvanceType DefaultAdvanceType = AdvanceType.Automatic;
        public static readonly TimeSpan DefaultDuration = TimeSpan.FromSeconds(5);
        public const PictureViewMode DefaultPictureViewMode = PictureViewMode.Fit;

        /// <summary>
        /// The sub-objects are created before Init because Init calls Init on each of them.
        /// </summary>
        public SlideProperties()
        {
            MotionEffectProperties = new MotionEffectProperties();
            TransitionEffectProperties = new TransitionEffectProperties();
            CaptionProperties = new CaptionProperties();
            BackgroundProperties = new BackgroundProperties();
            PictureAdornmentProperties = new PictureAdornmentProperties();
            Init();
        }

        /// <summary>
        /// Restores every default while keeping the same sub-objects, so references to them held
        /// elsewhere stay valid.
        /// </summary>
        public void Init()
        {
            AdvanceType = AdvanceType.Automatic;
            PictureViewMode = PictureViewMode.Fit;
            Duration = SlideProperties.DefaultDuration;
            MotionEffectProperties.Init();
            TransitionEffectProperties.Init();
            CaptionProperties.Init();
            BackgroundProperties.Init();
            PictureAdornmentProperties.Init();
        }

        public AdvanceType AdvanceType { get; set; }

        public PictureViewMode PictureViewMode { get; set; }

        public TimeSpan Duration { get; set; }

        public MotionEffectProperties MotionEffectProperties { get; set; }

        public TransitionEffectProperties TransitionEffectProperties { get; set;  }

        public CaptionProperties CaptionProperties { get; set;  }

        public BackgroundProperties BackgroundProperties { get; set; }

        public PictureAdornmentProperties PictureAdornmentProperties { get; set; }
    }

    public class SlideList : List<SlideItem>
    {}

    public class FrameworkElementList : List<FrameworkElement>
    { }

    //  Sound stuff //

    public class SoundItem
    {
        public SoundItem(SoundList ASoundList)
        {
            SoundList = ASoundList;
        }

        protected SoundList SoundList { get; private set; }
        
        public string FilePath { get; set; }
    }

    public class SoundList : List<SoundItem>
    {}

    public class SoundProperties
    {
        public SoundProperties()
        {
            SoundList = new SoundList();
        }

        public SoundList SoundList { get; set; }

        public bool AutoRepeat { get; set; }

        public bool AutoShuffle { get; set; }
    }

    //  Project //

    public class SlideProject
    {
        public SlideProject()
        {
            Items = new SlideList();
            SyncSoundProperties = new SoundProperties();
            ProjectProperties = new ProjectProperties();
            GlobalComponentList = new FrameworkElementList();
        }

        public SlideItem CreateSlideItem()
        {
            // The item gets Items as its list before it is added, so its Index is right as soon as
            // it is returned.
            SlideItem Item = new SlideItem(Items);
            Items.Add(Item);
            return Item;
        }

        public TimeSpan CalcDuration()
        {
            TimeSpan Result = TimeSpan.Zero;
            foreach (SlideItem slide in Items) {
                Result = Result + slide.SlideProperties.Duration;
            }
            return Result;
        }

        /// <summary>
        /// Each slide covers the half-open span from its start to start plus duration: with two 5 s
        /// slides, 5 s maps to the second, while 10 s or a negative position returns null. Each
        /// step recomputes a start, so the work grows with the square of the slide count.
        /// </summary>
        public SlideItem PositionToSlide(TimeSpan Position)
        {
            foreach (SlideItem Slide in Items) {
                TimeSpan SlideStart = Slide.CalcTransitionPosition();
                TimeSpan SlideEnd = SlideStart + Slide.SlideProperties.Duration;
                if (Position >= SlideStart && Position < SlideEnd)
                    return Slide;
            }
            return null;
        }

        public void ShuffleItems()
        {
            Random RndGenerator = new Random();
            SlideList NewSList = new SlideList();
            while (Items.Count > 0) {
                // NextDouble stays below 1, so i ranges over 0 to Count-1; with three items a draw
                // of 0.7 picks index 2.
                int i = (int)(RndGenerator.NextDouble() * Items.Count);
                SlideItem ItemToMove = Items[i];
                Items.RemoveAt(i);

                // Pointing each moved item at the new list ties Index and transition positions to
                // the shuffled order; the old list ends up empty.
                ItemToMove.SlideList = NewSList;
                NewSList.Add(ItemToMove);
            }
            Items = NewSList;
        }

        public SlideList Items { get; set; }

        public SoundProperties SyncSoundProperties { get; set;  }

        public ProjectProperties ProjectProperties { get; set;  }

        public FrameworkElementList GlobalComponentList { get; set;  }
    }
}
