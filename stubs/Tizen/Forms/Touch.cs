// Stands in for the watch: its touch screen, bezel and back key, one gesture a line of standard
// input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Xamarin.Forms.Platform.Tizen
{
    /// <summary>
    /// swipe, tap X, type X TEXT, set X VALUE, pull and back, each on the page on top. A gesture
    /// that names nothing on the page prints one line saying so, and nothing else happens.
    /// </summary>
    internal static class Touch
    {
        /// <summary>
        /// Returns whether the gesture was carried out.
        /// </summary>
        internal static bool Perform(string line)
        {
            string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return false;
            }
            string rest = words.Length > 1 ? words[1] : "";
            Page page = Screen.TopPage();
            bool done;
            switch (words[0])
            {
                case "swipe":
                    done = Swipe();
                    break;
                case "tap":
                    done = Tap(page, rest);
                    break;
                case "type":
                    done = Type(page, rest);
                    break;
                case "set":
                    done = Set(page, rest);
                    break;
                case "pull":
                    done = Pull(page);
                    break;
                case "back":
                    done = Back(page);
                    break;
                default:
                    Screen.WriteLine("Unknown gesture: " + line);
                    return false;
            }
            if (!done)
            {
                Screen.WriteLine("Nothing on " + page?.GetType().Name + " for: " + line);
            }
            return done;
        }

        /// <summary>
        /// The next content of the current Shell section, wrapping after the last.
        /// </summary>
        private static bool Swipe()
        {
            if (!(Application.Current.MainPage is Shell shell))
            {
                return false;
            }
            ShellSection section = shell.CurrentItem.CurrentItem;
            int next = (section.Items.IndexOf(section.CurrentItem) + 1) % section.Items.Count;
            section.CurrentItem = section.Items[next];
            return true;
        }

        private static bool Tap(Page page, string target)
        {
            var names = Screen.NamesOf(page);
            foreach (var element in Screen.Visible(page))
            {
                if (element is Button button && (button.Text == target || Screen.NameOf(button, names) == target)
                    || element is ImageButton imageButton && (Screen.NameOf(imageButton, names) == target || Screen.FileOf(imageButton.Source) == target))
                {
                    ((IButtonController)element).SendClicked();
                    return true;
                }
                if (element is ListView list)
                {
                    var rows = Screen.Rows(list);
                    for (int i = 0; i < rows.Count; i++)
                    {
                        if (Screen.RowText(rows[i]) == target || Screen.RowLabel(rows[i]) == target)
                        {
                            ((IListViewController)list).NotifyRowTapped(i, rows[i]);
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// TEXT into the entry named X, or into the entry of the list row labelled X.
        /// </summary>
        private static bool Type(Page page, string rest)
        {
            string[] words = rest.Split(' ', 2);
            string text = words.Length > 1 ? words[1] : "";
            var names = Screen.NamesOf(page);
            foreach (var element in Screen.Visible(page))
            {
                if (element is Entry entry && Screen.NameOf(entry, names) == words[0])
                {
                    entry.Text = text;
                    return true;
                }
                if (element is ListView list)
                {
                    foreach (var row in Screen.Rows(list).OfType<ViewCell>().Where(row => Screen.RowLabel(row) == words[0]))
                    {
                        Screen.Visible(row.View).OfType<Entry>().First().Text = text;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The stepper named X to VALUE, or the switch named X to on or off.
        /// </summary>
        private static bool Set(Page page, string rest)
        {
            string[] words = rest.Split(' ', 2);
            string value = words.Length > 1 ? words[1].Trim() : "";
            var names = Screen.NamesOf(page);
            var element = Screen.Visible(page).FirstOrDefault(e => Screen.NameOf(e, names) == words[0]);
            if (element is Stepper stepper && double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
            {
                stepper.Value = number;
                return true;
            }
            if (element is Switch toggle && (value == "on" || value == "off"))
            {
                toggle.IsToggled = value == "on";
                return true;
            }
            return false;
        }

        private static bool Pull(Page page)
        {
            var refresh = Screen.Visible(page).OfType<RefreshView>().FirstOrDefault();
            if (refresh == null)
            {
                return false;
            }
            refresh.IsRefreshing = true;
            return true;
        }

        /// <summary>
        /// The page on top gets the back key; when it does not take it, a modal page is popped,
        /// else a page of the navigation, else the program ends.
        /// </summary>
        private static bool Back(Page page)
        {
            if (page == null || page.SendBackButtonPressed())
            {
                return true;
            }
            INavigation navigation = Application.Current.MainPage.Navigation;
            if (navigation.ModalStack.Count > 0)
            {
                navigation.PopModalAsync();
            }
            else if (Application.Current.MainPage is Shell shell && shell.CurrentItem.CurrentItem.Stack.Count > 1)
            {
                shell.CurrentItem.CurrentItem.Navigation.PopAsync();
            }
            else
            {
                Screen.Quit();
            }
            return true;
        }
    }
}
