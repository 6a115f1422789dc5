/*
 * Holds the customer phone editor: a title, four phone entries that the cancel button clears, and
 * a Syncfusion list of phones whose rows can be swiped and then deleted with a tap. A swipe
 * records which row and list it ended on. The first row image to get its binding context adds a
 * tap command, and that command removes the recorded row from the view model's PhoneCollection.
 * Each selection is cleared at once, and the list height is worked out again from the phone count.
 */
using static DrameVik.Global;
using DrameVik.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Buttons;
using System.Windows.Input;
using SwipeEndedEventArgs = Syncfusion.ListView.XForms.SwipeEndedEventArgs;
using SwipeStartedEventArgs = Syncfusion.ListView.XForms.SwipeStartedEventArgs;
namespace DrameVik.Views.Templates
{
	[XamlCompilationAttribute (XamlCompilationOptions.Compile)]
	public partial class CustomerPhoneEdit : ContentView
	{
		private CustomerEditViewModel _viewModel
		{
			get { return BindingContext as CustomerEditViewModel; }
		}

		/// <summary>
		/// Index of the last swiped row; -1 means no row, and Delete3 then does nothing.
		/// </summary>
		private int itemIndex3 = -1;
		private SfListView listView3;
		private Image rightImage3;
		public CustomerPhoneEdit ()
		{
			InitializeComponent ();
		}
		public CustomerPhoneEdit(string sLabel)
		{
			InitializeComponent();
			lblTitle.Text = sLabel;
			
			// When the session rule is on, all four entries get keyboards that capitalize each
			// character.
			if (Default.Sesion.TextInputUpperCaseRule)
			{

                phtxt1.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeCharacter);
                phtxt2.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeCharacter);
                phtxt3.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeCharacter);
                phtxt4.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeCharacter);
            }
		}

		void PhoneHandle_Clicked(object sender, EventArgs e)
		{
		}
		void PhoneCancelHandle_Clicked(object sender, EventArgs e)
		{
			phtxt1.Text = "";
			phtxt2.Text = "";
			phtxt3.Text = "";
			phtxt4.Text = "";
		}

		void ListViewPhone_SwipeStarted(object sender, SwipeStartedEventArgs e)
		{
			// Cleared when a swipe begins, so a tap before the swipe ends deletes nothing.
			itemIndex3 = -1;
		}

		void ListViewPhone_SwipeEnded(object sender, SwipeEndedEventArgs e)
		{
			itemIndex3 = e.ItemIndex;
			listView3 = (SfListView)sender;
		}

		void rightImage3_BindingContextChanged(object sender, EventArgs e)
		{
			// Only the first Image seen wires the tap, on its parent view; later calls leave it
			// unchanged.
			if (rightImage3 == null)
			{
				rightImage3 = sender as Image;
				(rightImage3.Parent as View).GestureRecognizers.Add(new TapGestureRecognizer() { Command = new Command(Delete3) });
			}
		}

		void Delete3()
		{
			if (itemIndex3 >= 0)
			{
				_viewModel.PhoneCollection.RemoveAt(itemIndex3);
				// Passing false resets the swipe without animation.
				listView3.ResetSwipe(false);
			}
		}

		void ListViewPhone_SelectionChanged(object sender, ItemSelectionChangedEventArgs e)
		{
			((SfListView)sender).SelectedItem = null;
			// Under 4 phones the height is count*90+30 (2 phones gives 210); 4 or more gives a
			// fixed 300, the same as 3 phones.
			_viewModel.heightphone =	  _viewModel.PhoneCollection.Count < 4 ?_viewModel.PhoneCollection.Count *90+ 30 : 300;
		}
	}
}
