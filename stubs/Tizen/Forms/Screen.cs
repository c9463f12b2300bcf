// Stands in for the watch: its screen, printed on standard output, and its main loop, which runs
// the work posted to the main thread and one gesture for each line of standard input.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace Xamarin.Forms.Platform.Tizen
{
    /// <summary>
    /// Prints the page on top after the program loads and after every gesture: the page's class
    /// name, then a line for each visible label, button, image button, entry, switch, stepper and
    /// list row, in the order of the page's tree. A later change of a shown label's or button's
    /// text prints as a line of its own.
    /// </summary>
    public static class Screen
    {
        private static readonly object output = new object();
        private static readonly List<Action> unwatch = new List<Action>();
        private static BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private static int mainThread;
        private static bool running;
        private static bool inGesture;
        private static bool printPending;

        internal static bool IsMainThread => Environment.CurrentManagedThreadId == mainThread;

        public static void WriteLine(string line)
        {
            lock (output)
            {
                Console.WriteLine(line);
            }
        }

        internal static void Reset()
        {
            queue = new BlockingCollection<Action>();
            mainThread = Environment.CurrentManagedThreadId;
            SynchronizationContext.SetSynchronizationContext(new MainLoopSynchronizationContext());
        }

        internal static void Post(Action action)
        {
            queue.Add(action);
        }

        internal static void Quit()
        {
            running = false;
        }

        /// <summary>
        /// As on the watch, the loaded application becomes the current one and is started.
        /// </summary>
        internal static void Load(Application application)
        {
            Application.Current = application;
            application.SendStart();
        }

        /// <summary>
        /// Prints the first screen, then runs the main loop until standard input ends, "exit" is
        /// read or the last page is left with the back key. The next gesture is read only when the
        /// work that the last one started has run, and the screen is printed then.
        /// </summary>
        internal static void Run()
        {
            var work = queue;
            var input = Console.In;
            var idle = new SemaphoreSlim(0);
            running = true;
            Print();
            var reader = new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null)
                {
                    string gesture = line;
                    work.Add(() => OnGesture(gesture));
                    idle.Wait();
                }
                work.Add(Quit);
            });
            reader.IsBackground = true;
            reader.Start();
            while (running)
            {
                work.Take()();
                if (inGesture && work.Count == 0)
                {
                    inGesture = false;
                    if (printPending && running)
                    {
                        Print();
                    }
                    idle.Release();
                }
            }
            Unwatch();
        }

        private static void OnGesture(string line)
        {
            if (line.Trim() == "exit")
            {
                Quit();
                return;
            }
            inGesture = true;
            printPending = Touch.Perform(line.Trim());
        }

        /// <summary>
        /// The last modal page, else the last page of the Shell's navigation, else the page of the
        /// Shell's current content.
        /// </summary>
        internal static Page TopPage()
        {
            Page main = Application.Current?.MainPage;
            if (main == null)
            {
                return null;
            }
            if (main.Navigation.ModalStack.Count > 0)
            {
                return main.Navigation.ModalStack.Last();
            }
            if (main is Shell shell)
            {
                ShellSection section = shell.CurrentItem.CurrentItem;
                if (section.Stack.Count > 1)
                {
                    return section.Stack.Last();
                }
                return ((IShellContentController)section.CurrentItem).GetOrCreateContent();
            }
            return main;
        }

        internal static void Print()
        {
            Page page = TopPage();
            lock (output)
            {
                Unwatch();
                if (page == null)
                {
                    return;
                }
                Console.WriteLine(page.GetType().Name);
                var names = NamesOf(page);
                foreach (var element in Visible(page))
                {
                    string line = LineOf(element, names);
                    if (line != null)
                    {
                        Console.WriteLine(line);
                    }
                    if (element is Label || element is Button)
                    {
                        Watch((BindableObject)element, names);
                    }
                }
            }
        }

        /// <summary>
        /// The page's visible elements in the order of its tree; a list's rows are not walked.
        /// </summary>
        internal static IEnumerable<Element> Visible(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                yield break;
            }
            yield return element;
            if (element is ListView)
            {
                yield break;
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
            {
                foreach (var descendant in Visible(child))
                {
                    yield return descendant;
                }
            }
        }

        /// <summary>
        /// The x:Name of each named element of the page, read from the fields that the XAML
        /// compiler writes into the page's class.
        /// </summary>
        internal static Dictionary<object, string> NamesOf(Page page)
        {
            var names = new Dictionary<object, string>();
            for (Type type = page.GetType(); type != typeof(Page); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Element).IsAssignableFrom(field.FieldType) && field.GetValue(page) is object value && !names.ContainsKey(value))
                    {
                        names[value] = field.Name;
                    }
                }
            }
            return names;
        }

        internal static string NameOf(Element element, Dictionary<object, string> names)
        {
            return names.TryGetValue(element, out string name) ? name : null;
        }

        internal static string FileOf(ImageSource source)
        {
            return (source as FileImageSource)?.File;
        }

        private static string LineOf(Element element, Dictionary<object, string> names)
        {
            switch (element)
            {
                case Label label:
                    return string.IsNullOrEmpty(label.Text) ? null : label.Text;
                case Button button:
                    return "[" + button.Text + "]";
                case ImageButton imageButton:
                    return "[" + (NameOf(imageButton, names) ?? FileOf(imageButton.Source)) + "]";
                case Entry entry:
                    return NameOf(entry, names) + ": " + entry.Text;
                case Switch toggle:
                    return NameOf(toggle, names) + ": " + (toggle.IsToggled ? "on" : "off");
                case Stepper stepper:
                    return NameOf(stepper, names) + ": " + stepper.Value;
                case ListView list:
                    var rows = Rows(list).Select(RowText).Where(text => !string.IsNullOrWhiteSpace(text));
                    return rows.Any() ? string.Join(Environment.NewLine, rows) : null;
                default:
                    return null;
            }
        }

        internal static IReadOnlyList<Cell> Rows(ListView list)
        {
            return ((ITemplatedItemsView<Cell>)list).TemplatedItems;
        }

        /// <summary>
        /// A row's label texts, with its image files after them and its entry's text after a colon;
        /// a row without a template shows the item's text.
        /// </summary>
        internal static string RowText(Cell cell)
        {
            if (cell is TextCell textCell)
            {
                return textCell.Text;
            }
            if (!(cell is ViewCell viewCell))
            {
                return cell.BindingContext?.ToString();
            }
            var elements = Visible(viewCell.View).ToList();
            string text = RowLabel(cell);
            if (string.IsNullOrWhiteSpace(text) && elements.OfType<Entry>().All(entry => string.IsNullOrEmpty(entry.Text)))
            {
                return null;
            }
            foreach (var image in elements.OfType<Image>())
            {
                text += " (" + FileOf(image.Source) + ")";
            }
            foreach (var entry in elements.OfType<Entry>())
            {
                text += ": " + entry.Text;
            }
            return text;
        }

        internal static string RowLabel(Cell cell)
        {
            var view = (cell as ViewCell)?.View;
            return view == null ? RowText(cell) : string.Join(" ", Visible(view).OfType<Label>().Select(label => label.Text));
        }

        private static void Watch(BindableObject element, Dictionary<object, string> names)
        {
            PropertyChangedEventHandler handler = (sender, e) =>
            {
                string line = LineOf((Element)element, names);
                if (e.PropertyName == "Text" && !inGesture && line != null)
                {
                    WriteLine(line);
                }
            };
            element.PropertyChanged += handler;
            unwatch.Add(() => element.PropertyChanged -= handler);
        }

        private static void Unwatch()
        {
            lock (output)
            {
                unwatch.ForEach(remove => remove());
                unwatch.Clear();
            }
        }
    }
}
