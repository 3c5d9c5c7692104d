// Stands in for the Android host and its renderer (the head's activity with Xamarin.Forms.Platform.Android):
// installs the platform, starts RennoRix.App, shows the current page as numbered text lines and acts
// on typed taps as the renderer acts on touches. Pages get SendAppearing when shown and alerts are
// answered with their accept button.
using RennoRix.Network;
using RennoRix.SQLite_Database;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.TextInputLayout;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace RennoRix.Host
{
    public class AndroidHost
    {
        #region Premenne
        private static readonly object lc_AlertSubscriber = new object();
        private readonly MainThread lc_MainThread = new MainThread();
        private NavigationPage lc_Navigation;
        private Page lc_Shown;
        #endregion

        /// <summary>
        /// The host last started; the platform's alerts and quit go to it.
        /// </summary>
        public static AndroidHost Current { get; private set; }

        /// <summary>
        /// Every alert shown, as "Title: Message".
        /// </summary>
        public List<string> Alerts { get; } = new List<string>();

        /// <summary>
        /// True once the app has closed (back on its first page).
        /// </summary>
        public bool Closed { get; internal set; }

        public Page Page => lc_Navigation.CurrentPage;

        /// <summary>
        /// Installs the platform, registers the device's services and starts a new App on Home.
        /// </summary>
        public static AndroidHost Start(OSAppTheme u_Theme = OSAppTheme.Light)
        {
            Device.PlatformServices = new PlatformServices(u_Theme);
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResourcesProvider());
            DependencyService.RegisterSingleton<ISQLiteInterface>(new SQLiteInterface());
            DependencyService.RegisterSingleton<IWifi>(new Wifi());
            if (Current == null)
                MessagingCenter.Subscribe<Page, AlertArguments>(lc_AlertSubscriber, "Xamarin.SendAlert", (u_Page, u_Alert) =>
                {
                    Console.WriteLine($"! {u_Alert.Title}: {u_Alert.Message} [{u_Alert.Accept ?? u_Alert.Cancel}]");
                    Current.Alerts.Add($"{u_Alert.Title}: {u_Alert.Message}");
                    u_Alert.SetResult(true);
                });

            AndroidHost rlc_Host = Current = new AndroidHost();
            rlc_Host.RunOnMainThread(() =>
            {
                App rlc_App = new App();
                rlc_Host.lc_Navigation = (NavigationPage)rlc_App.MainPage;
                rlc_Host.lc_Navigation.IsPlatformEnabled = true;
                rlc_Host.lc_Navigation.Pushed += (u_Sender, u_Args) => rlc_Host.Show();
                rlc_Host.lc_Navigation.Popped += (u_Sender, u_Args) => rlc_Host.Show();
                rlc_Host.Show();
            });
            return rlc_Host;
        }

        #region Príkazy
        /// <summary>
        /// The current page's lines, numbered from 1: labels, [entry] hint: text, [switch on|off],
        /// [button], [tap] a tappable view by its labels, [item Colour] a list item by its labels and
        /// their text colour.
        /// </summary>
        public List<string> Lines() => GetLines().Select((u_Line, u_Index) => $"{u_Index + 1}. {u_Line.Text}").ToList();

        /// <summary>
        /// Taps line u_Number: a button clicks, a tappable view or list item fires its tap, a switch
        /// toggles. Returns once what the tap started has finished.
        /// </summary>
        public void Tap(int u_Number) => RunOnMainThread(GetLine(u_Number).Tap ?? throw new InvalidOperationException($"Riadok {u_Number} sa nedá ťuknúť."));

        public void Type(int u_Number, string u_Text)
        {
            Entry rlc_Entry = GetLine(u_Number).Entry ?? throw new InvalidOperationException($"Riadok {u_Number} nie je pole.");
            RunOnMainThread(() => rlc_Entry.Text = u_Text);
        }

        /// <summary>
        /// The hardware back button: the page handles it, else the navigation pops; on the first
        /// page the app closes.
        /// </summary>
        public void Back() => RunOnMainThread(() => Closed |= !lc_Navigation.SendBackButtonPressed());
        #endregion

        #region Renderer
        private void Show()
        {
            if (Page == lc_Shown)
                return;
            lc_Shown?.SendDisappearing();
            lc_Shown = Page;
            lc_Shown.IsPlatformEnabled = true;
            lc_Shown.SendAppearing();
        }

        /// <summary>
        /// Runs u_Action on the host's main thread, then keeps running what it posted there until
        /// its async handlers have finished and no activity indicator on the page runs.
        /// </summary>
        private void RunOnMainThread(Action u_Action) =>
            lc_MainThread.Run(u_Action, () => All(Page).OfType<ActivityIndicator>().Any(rlc_Indicator => rlc_Indicator.IsVisible && rlc_Indicator.IsRunning));

        private Line GetLine(int u_Number)
        {
            List<Line> rlc_Lines = GetLines();
            if (u_Number < 1 || u_Number > rlc_Lines.Count)
                throw new InvalidOperationException($"Riadok {u_Number} nie je na stránke.");
            return rlc_Lines[u_Number - 1];
        }

        private List<Line> GetLines()
        {
            List<Line> rlc_Lines = new List<Line>();
            Walk(Page, rlc_Lines);
            return rlc_Lines;
        }

        private static void Walk(Element u_Element, List<Line> u_Lines)
        {
            if (u_Element is VisualElement rlc_Visual && !rlc_Visual.IsVisible)
                return;
            TapGestureRecognizer rlc_Tap = (u_Element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            switch (u_Element)
            {
                case Label rlc_Label:
                    rlc_Tap ??= rlc_Label.FormattedText?.Spans.SelectMany(rlc_Span => rlc_Span.GestureRecognizers).OfType<TapGestureRecognizer>().FirstOrDefault();
                    if (!string.IsNullOrEmpty(TextOf(rlc_Label)))
                        u_Lines.Add(new Line { Text = (rlc_Tap == null ? "" : "[tap] ") + TextOf(rlc_Label), Tap = rlc_Tap == null ? null : () => rlc_Tap.SendTapped(rlc_Label) });
                    return;
                case View rlc_View when rlc_Tap != null:
                    List<Label> rlc_Labels = All(rlc_View).OfType<Label>().Where(rlc_Label => rlc_Label.IsVisible).ToList();
                    string wrk_Kind = rlc_View.Parent is SfListView ? $"[item {ColorName(rlc_Labels.FirstOrDefault()?.TextColor ?? Color.Default)}] " : "[tap] ";
                    u_Lines.Add(new Line { Text = wrk_Kind + string.Join(" ", rlc_Labels.Select(TextOf)), Tap = () => rlc_Tap.SendTapped(rlc_View) });
                    return;
                case Button rlc_Button:
                    u_Lines.Add(new Line { Text = "[button] " + rlc_Button.Text, Tap = rlc_Button.SendClicked });
                    return;
                case Entry rlc_Entry:
                    u_Lines.Add(new Line { Text = $"[entry] {(rlc_Entry.Parent as SfTextInputLayout)?.Hint ?? rlc_Entry.Placeholder}: {rlc_Entry.Text}", Entry = rlc_Entry });
                    return;
                case SfSwitch rlc_Switch:
                    u_Lines.Add(new Line { Text = rlc_Switch.IsOn == true ? "[switch on]" : "[switch off]", Tap = () => rlc_Switch.IsOn = rlc_Switch.IsOn != true });
                    return;
            }
            foreach (Element rlc_Child in ((IElementController)u_Element).LogicalChildren)
                Walk(rlc_Child, u_Lines);
        }

        /// <summary>
        /// A label's text; a glyph of an icon font shows in braces.
        /// </summary>
        private static string TextOf(Label u_Label)
        {
            string wrk_Text = u_Label.FormattedText == null ? u_Label.Text : string.Concat(u_Label.FormattedText.Spans.Select(rlc_Span => rlc_Span.Text));
            return string.IsNullOrEmpty(u_Label.FontFamily) || string.IsNullOrEmpty(wrk_Text) ? wrk_Text : "{" + wrk_Text + "}";
        }

        /// <summary>
        /// The name of a colour as Color's fields name it (White, Green, ...), else its hex value.
        /// </summary>
        private static string ColorName(Color u_Color) =>
            typeof(Color).GetFields(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(rlc_Field => rlc_Field.FieldType == typeof(Color) && (Color)rlc_Field.GetValue(null) == u_Color)?.Name ?? u_Color.ToHex();

        private static IEnumerable<Element> All(Element u_Element) =>
            new[] { u_Element }.Concat(((IElementController)u_Element).LogicalChildren.SelectMany(All));

        private class Line
        {
            public string Text;
            public Action Tap;
            public Entry Entry;
        }

        /// <summary>
        /// The UI thread: continuations that the app's awaits post here run when the host runs a
        /// command, which waits for the async handlers that it started (at most CONST_TimeoutSeconds).
        /// </summary>
        private class MainThread : SynchronizationContext
        {
            private const int CONST_TimeoutSeconds = 10;
            private readonly BlockingCollection<Action> lc_Queue = new BlockingCollection<Action>();
            private int lc_Pending;

            public override void Post(SendOrPostCallback u_Callback, object u_State) => lc_Queue.Add(() => u_Callback(u_State));

            public override void OperationStarted() => Interlocked.Increment(ref lc_Pending);

            public override void OperationCompleted() => Interlocked.Decrement(ref lc_Pending);

            public void Run(Action u_Action, Func<bool> u_Busy)
            {
                SynchronizationContext rlc_Previous = Current;
                SetSynchronizationContext(this);
                try
                {
                    u_Action();
                    DateTime wrk_Until = DateTime.UtcNow.AddSeconds(CONST_TimeoutSeconds);
                    while ((lc_Queue.Count > 0 || lc_Pending > 0 || u_Busy()) && DateTime.UtcNow < wrk_Until)
                        if (lc_Queue.TryTake(out Action rlc_Work, 50))
                            rlc_Work();
                }
                finally
                {
                    SetSynchronizationContext(rlc_Previous);
                }
            }
        }
        #endregion
    }
}
