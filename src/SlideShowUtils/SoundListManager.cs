/*
 * Plays the files of SoundProperties.SoundList one after another through a MediaElement under
 * manual control. Setting CurrentState pushes Play or Pause to the element. Setting
 * CurrentItemIndex loads a new source or rewinds the current one. MediaEnded moves on to the next
 * file, or back to the first when AutoRepeat is set. MediaOpened applies the state again once a
 * new source has opened.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BraraVel;

namespace SlideShowUtils {
public class SoundListManager {

  public enum State { Paused, Playing };
  State state = State.Paused;
  /// <summary>
  /// Starting at -1 makes the constructor's assignment of 0 count as a change, so the first file
  /// gets loaded.
  /// </summary>
  int currentItemIndex = -1;

  MediaElement MediaElement;
  SlideShowProject.SoundProperties SoundProperties;

  public SoundListManager(MediaElement AMediaElement, 
      SlideShowProject.SoundProperties ASoundProperties) {
    MediaElement = AMediaElement;
    // Manual mode is needed so that the Play and Pause calls made here control playback.
    MediaElement.LoadedBehavior = MediaState.Manual;
    MediaElement.MediaOpened += new RoutedEventHandler(MediaElement_MediaOpened);
    MediaElement.MediaEnded += new RoutedEventHandler(MediaElement_MediaEnded);
    SoundProperties = ASoundProperties;
    CurrentItemIndex = 0;
  }

  public void Play() {
    CurrentState = State.Playing;
  }

  public void Pause() {
    CurrentState = State.Paused;
  }

  void UpdateMediaElementState() {
    switch (CurrentState) {
      case State.Paused:
        MediaElement.Pause();
        break;
      case State.Playing:
        MediaElement.Play();
        break;
    }
  }

  public State CurrentState {
    get {
      return state;
    }
    set {
      state = value;
      UpdateMediaElementState();
    }
  }

  int CurrentItemIndex {

    get {  return currentItemIndex; }
    set {

      // Assigning the current index again rewinds. With one file and AutoRepeat, this is how the
      // track restarts.
      if (currentItemIndex == value) {
        MediaElement.Position = TimeSpan.Zero;
      } else {
        // Out-of-range values are ignored and the index stays as it was. With an empty list no
        // source is ever loaded and the index stays -1.
        if (value >= 0 && value < SoundProperties.SoundList.Count) {
          currentItemIndex = value;
          string FName = SoundProperties.SoundList[value].FilePath;
          MediaElement.Source = new
            System.Uri(Utils.FixPath(FName), System.UriKind.Relative);
        }
      }
      UpdateMediaElementState();
    }
  } 

  void MediaElement_MediaOpened(object sender, EventArgs args) {
    UpdateMediaElementState();
  }

  /// <summary>
  /// On the last file without AutoRepeat nothing changes, so playback stops there.
  /// </summary>
  void MediaElement_MediaEnded(object sender, EventArgs args) {
    if (CurrentItemIndex < SoundProperties.SoundList.Count-1)
      CurrentItemIndex++;
    else {
      if (SoundProperties.AutoRepeat)
        CurrentItemIndex = 0;
    }
  }
}
}
