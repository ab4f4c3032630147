/*
 * An empty Xamarin.Forms content page whose constructor adds no content.
 */
using Xamarin.Forms;

namespace obdebex
{
    public class ChooseContactPage : ContentPage
    {
        public ChooseContactPage()
        {
        }
    }
}
