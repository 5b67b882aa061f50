/*
 * Shows a modify-device view in the given workspace and takes the device from the work item's
 * State. One view is reused across calls and replaced once it is disposed.
 */
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace GalnoNex.DalvaTor.WorkItems
{
  public class ModifyDeviceWorkItem: WorkItem 
  {
    public void Show(IWorkspace parentWorkspace)
    {
      _device = (DalvaTor)State["Device"];
			_mainView = _mainView ?? Items.AddNew<ModifyDeviceView>();
			if (_mainView.IsDisposed)
      {
        Items.Remove(_mainView);
        _mainView = Items.AddNew<ModifyDeviceView>();
      }

			parentWorkspace.Show(_mainView);
    }

    private ModifyDeviceView _mainView;
    private DalvaTor _device;
  }
}
