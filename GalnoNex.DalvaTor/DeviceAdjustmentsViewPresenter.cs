/*
 * A presenter for an IDeviceAdjustmentsView that adds no logic of its own: it runs the base
 * view-ready handling and closes the view through the base CloseView.
 */
using GalnoNex.Infrastructure.Interface;
using GalnoNex.Infrastructure.Interface.Constants;

namespace GalnoNex.DalvaTor
{
    public class DeviceAdjustmentsViewPresenter : Presenter<IDeviceAdjustmentsView>
    {
        public override void OnViewReady()
        {
            base.OnViewReady();
        }


        public void OnCloseView()
        {
            base.CloseView();
        }
    }
}
