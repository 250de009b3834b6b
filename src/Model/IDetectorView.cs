/*
 * Disposable detector view with a settable title, two status texts and a failure flag, a fixed
 * image key, model setup and teardown, activation, a timer hook and a status event.
 */
namespace DetectorControlPanel.Model
{
  using System;

  internal interface IDetectorView : IDisposable
  {
    String Title
    {
      get; 
      set;
    }

    String Status
    {
      get; 
      set;
    }

    Boolean Failure
    {
      get; 
      set;
    }

    String Status2
    {
      get;
      set;
    }

    String ImageKey
    {
      get;
    }

    void InitializeModel();

    void UninitializeModel();

    void Activate();

    void Deactivate();

    void OnTimer();

    event EventHandler StatusChanged;
  }
}
