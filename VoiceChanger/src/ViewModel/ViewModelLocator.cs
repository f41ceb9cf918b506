/*
 * Registers MainViewModel and VoiceViewModel in the SimpleIoc default container and exposes them
 * as properties. With no key given, SimpleIoc returns the same cached instance on each lookup, so
 * each property always yields one shared view model.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight.Ioc;

namespace VoiceChanger.ViewModel
{
    public class ViewModelLocator
    {
        public ViewModelLocator()
        {
            // Points ServiceLocator.Current at SimpleIoc; this must happen before the Main or
            // Voice getters are used.
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

            SimpleIoc.Default.Register<MainViewModel>();
            SimpleIoc.Default.Register<VoiceViewModel>();
        }

        public MainViewModel Main
        {
            get { return ServiceLocator.Current.GetInstance<MainViewModel>(); }
        }

        public VoiceViewModel Voice
        {
            get { return ServiceLocator.Current.GetInstance<VoiceViewModel>(); }
        }

        public static void Cleanup()
        {

        }
    }
}
