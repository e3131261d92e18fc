// What the phone's screen shows, as text, and what a touch on each numbered element does: the page's title and
// toolbar items, its visible elements in order (list rows built from their templates), the tabs, and on top the
// open popup or alert. Built and acted on on the app's main thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Android.App;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace AndroidHost
{
    sealed class ScreenView
    {
        static readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> realized = new ConditionalWeakTable<ItemsView, Dictionary<object, View>>();

        readonly FormsAppCompatActivity activity;
        readonly List<Line> lines = new List<Line>();
        readonly List<Line> items = new List<Line>();
        readonly List<Func<string>> tabs = new List<Func<string>>();
        int covered;
        string cover;

        ScreenView(FormsAppCompatActivity activity)
        {
            this.activity = activity;
        }

        public string Text
        {
            get
            {
                var text = new StringBuilder();
                foreach (var line in lines)
                {
                    var number = line.Number > 0 ? line.Number.ToString().PadLeft(3) + " " : "    ";
                    text.Append(number).Append(new string(' ', 2 * line.Depth));
                    text.AppendLine(line.Kind == null ? line.Text : (line.Kind.PadRight(8) + " " + line.Text).TrimEnd());
                }
                return text.ToString().TrimEnd('\n', '\r');
            }
        }

        public static ScreenView Build(Activity activity)
        {
            var view = new ScreenView(activity as FormsAppCompatActivity);
            view.Draw();
            return view;
        }

        /// <summary>
        /// Does what a command asks with the elements of this screen; returns a note when it cannot.
        /// </summary>
        public string Act(string verb, string rest)
        {
            switch (verb)
            {
                case "tap":
                    return WithItem(rest, out var item, out _) ?? (item.Tap == null ? "(" + item.Number + " cannot be tapped)" : item.Tap());
                case "type":
                    return WithItem(rest, out item, out var text) ?? (item.Type == null ? "(" + item.Number + " takes no text)" : item.Type(text));
                case "pick":
                    return WithItem(rest, out item, out text) ?? (item.Pick == null ? "(" + item.Number + " is not a picker)" : item.Pick(text));
                case "tab":
                    return int.TryParse(rest, out var tab) && tab >= 1 && tab <= tabs.Count
                        ? (activity.Dialogs.Count > 0 || PopupNavigation.Instance.PopupStack.Count > 0 ? "(the tabs are covered)" : tabs[tab - 1]())
                        : "(no tab " + rest + ")";
                case "answer":
                    return Answer(rest);
                case "back":
                    return Back();
                case "scan":
                    return Scan(rest);
                default:
                    return "(unknown command: " + verb + ")";
            }
        }

        string WithItem(string rest, out Line item, out string text)
        {
            var parts = rest.Split(new[] { ' ' }, 2);
            text = parts.Length > 1 ? parts[1] : "";
            item = int.TryParse(parts[0], out var number) && number >= 1 && number <= items.Count ? items[number - 1] : null;
            if (item == null)
            {
                return "(no element " + parts[0] + ")";
            }
            return item.Number <= covered ? "(" + item.Number + " is covered by the " + cover + ")" : null;
        }

        void Draw()
        {
            var mainPage = Xamarin.Forms.Application.Current?.MainPage;
            if (activity == null || mainPage == null)
            {
                Note(null, "(blank screen)");
                return;
            }
            var path = new List<Page>();
            for (var page = mainPage.Navigation.ModalStack.LastOrDefault() ?? mainPage; page != null; page = (page as IPageContainer<Page>)?.CurrentPage)
            {
                path.Add(page);
            }
            Note(null, "== " + (path.Select(p => p.Title).LastOrDefault(t => !string.IsNullOrEmpty(t)) ?? "") + " ==");
            if (path.Any(p => p.IsBusy))
            {
                Note(null, "(busy)");
            }
            foreach (var toolbarItem in path.SelectMany(p => p.ToolbarItems))
            {
                var controller = (IMenuItemController)toolbarItem;
                Add(0, "toolbar", toolbarItem.Text + Disabled(controller.IsEnabled), () => Do(controller.IsEnabled, controller.Activate));
            }
            DrawPage(path.Last());
            foreach (var tabbed in path.OfType<TabbedPage>())
            {
                foreach (var child in tabbed.Children)
                {
                    Func<string> select = () =>
                    {
                        tabbed.CurrentPage = child;
                        return null;
                    };
                    tabs.Add(select);
                    Add(0, "tab", child.Title + (child == tabbed.CurrentPage ? " *" : ""), select);
                }
            }
            var popup = PopupNavigation.Instance.PopupStack.LastOrDefault();
            if (popup != null)
            {
                Cover("popup");
                Note(null, "-- popup " + popup.GetType().Name + (string.IsNullOrEmpty(popup.Title) ? "" : ": " + popup.Title) + " --");
                Platform.CreateRendererWithContext(popup, activity);
                DrawPage(popup);
            }
            var dialog = activity.Dialogs.LastOrDefault();
            if (dialog != null)
            {
                Cover("alert");
                DrawDialog(dialog);
            }
        }

        void Cover(string what)
        {
            covered = items.Count;
            cover = what;
        }

        void DrawPage(Page page)
        {
            if (Camera(page) != null)
            {
                Note(null, "(camera on: `scan FILE` shows it a picture)");
            }
            if (page is ContentPage contentPage)
            {
                Walk(contentPage.Content, 0, null, null);
            }
        }

        void DrawDialog(object dialog)
        {
            switch (dialog)
            {
                case AlertArguments alert:
                    Note(null, "-- alert: " + alert.Title + " --");
                    Note(null, "   " + Flat(alert.Message));
                    Note(null, "   " + Buttons(alert.Accept, alert.Cancel));
                    break;
                case ActionSheetArguments sheet:
                    Note(null, "-- choose: " + sheet.Title + " --");
                    Note(null, "   " + Buttons(new[] { sheet.Destruction }.Concat(sheet.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { sheet.Cancel }).ToArray()));
                    break;
                case PromptArguments prompt:
                    Note(null, "-- prompt: " + prompt.Title + " --");
                    Note(null, "   " + Flat(prompt.Message));
                    Note(null, "   [" + prompt.Placeholder + "] " + prompt.InitialValue);
                    Note(null, "   " + Buttons(prompt.Accept, prompt.Cancel));
                    break;
            }
        }

        /// <summary>
        /// Adds the element's lines. rowText collects the texts of a list row, whose own lines are then only its
        /// interactive elements; tap is what a touch here does when the element has no gesture of its own.
        /// </summary>
        void Walk(Element element, int depth, Func<string> tap, List<string> rowText)
        {
            if (element == null || element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }
            var ownTap = element is View view ? TapOf(view) : null;
            tap = ownTap ?? tap;
            switch (element)
            {
                case Label label:
                    var text = LabelText(label);
                    if (rowText != null)
                    {
                        rowText.Add(text);
                        if (ownTap != null)
                        {
                            Add(depth, "label", text + " (tap)", ownTap);
                        }
                    }
                    else if (text.Length > 0 || ownTap != null)
                    {
                        Add(depth, "label", text + (tap != null ? " (tap)" : ""), tap);
                    }
                    return;
                case Entry entry:
                    Add(depth, "entry", Field(entry.Placeholder, entry.IsPassword ? new string('*', (entry.Text ?? "").Length) : entry.Text) + Disabled(Touchable(entry)), null)
                        .Type = s => Type(entry, s, () => ((IEntryController)entry).SendCompleted());
                    return;
                case Editor editor:
                    // A disabled editor takes no touch itself; the layout it sits in gets it, as on a device.
                    Add(depth, "editor", Field(editor.Placeholder, editor.Text) + Disabled(Touchable(editor)), Touchable(editor) ? null : tap)
                        .Type = s => Type(editor, s, () => ((IEditorController)editor).SendCompleted());
                    return;
                case SearchBar search:
                    Add(depth, "search", Field(search.Placeholder, search.Text) + Disabled(Touchable(search)), null)
                        .Type = s => Type(search, s, () => ((ISearchBarController)search).OnSearchButtonPressed());
                    return;
                case Button button:
                    var check = button.GetType().GetProperty("IsChecked")?.GetValue(button);
                    var mark = check == null ? "" : (check as bool? == true ? "(o) " : "( ) ");
                    Add(depth, "button", mark + Transform(button.Text, button.TextTransform) + Disabled(Touchable(button)), () => Click(button));
                    return;
                case ImageButton imageButton:
                    Add(depth, "image", Source(imageButton.Source) + Disabled(Touchable(imageButton)), () => Click(imageButton));
                    return;
                case Switch toggle:
                    Add(depth, "switch", (toggle.IsToggled ? "on" : "off") + Disabled(Touchable(toggle)),
                        () => Set(toggle, Switch.IsToggledProperty, !toggle.IsToggled));
                    return;
                case CheckBox checkBox:
                    Add(depth, "check", (checkBox.IsChecked ? "[x]" : "[ ]") + Disabled(Touchable(checkBox)),
                        () => Set(checkBox, CheckBox.IsCheckedProperty, !checkBox.IsChecked));
                    return;
                case RadioButton radio:
                    Add(depth, "radio", (radio.IsChecked ? "(o) " : "( ) ") + radio.ContentAsString() + Disabled(Touchable(radio)),
                        () => Set(radio, RadioButton.IsCheckedProperty, true));
                    return;
                case Picker picker:
                    var line = Add(depth, "picker", Field(picker.Title, picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "") + Disabled(Touchable(picker)),
                        () => "(choices: " + string.Join(" | ", picker.Items) + ")");
                    line.Pick = s => Pick(picker, s);
                    return;
                case DatePicker datePicker:
                    Add(depth, "date", datePicker.Date.ToString("yyyy-MM-dd") + Disabled(Touchable(datePicker)), null)
                        .Pick = s => DateTime.TryParse(s, out var date) ? Set(datePicker, DatePicker.DateProperty, date.Date) : "(not a date: " + s + ")";
                    return;
                case TimePicker timePicker:
                    Add(depth, "time", timePicker.Time.ToString(@"hh\:mm") + Disabled(Touchable(timePicker)), null)
                        .Pick = s => TimeSpan.TryParse(s, out var time) ? Set(timePicker, TimePicker.TimeProperty, time) : "(not a time: " + s + ")";
                    return;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning)
                    {
                        Note(depth, "(busy)");
                    }
                    return;
                case ProgressBar progress:
                    Note(depth, "(progress " + Math.Round(progress.Progress * 100) + "%)");
                    return;
                case WebView web:
                    Note(depth, "(web page " + ((web.Source as UrlWebViewSource)?.Url ?? "") + ")");
                    return;
                case Image image:
                    if (ownTap != null)
                    {
                        Add(depth, "image", Source(image.Source) + " (tap)", ownTap);
                    }
                    return;
                case ListView list:
                    DrawList(list, depth);
                    return;
                case TableView table:
                    foreach (var cell in table.Root.SelectMany(section => section))
                    {
                        if (cell is ViewCell viewCell)
                        {
                            Walk(viewCell.View, depth, null, null);
                        }
                        else
                        {
                            Add(depth, "row", CellText(cell), () => Do(Touchable(table) && cell.IsEnabled, () => ((ITableViewController)table).Model.RowSelected(cell)));
                        }
                    }
                    return;
                case ItemsView itemsView:
                    DrawItems(itemsView, depth);
                    return;
                case Layout<View> layout when BindableLayout.GetItemsSource(layout) != null:
                    foreach (var child in layout.Children)
                    {
                        DrawRow(depth, child.IsVisible ? TapOf(child) : null, child, false);
                    }
                    return;
            }
            var before = items.Count;
            foreach (var child in ((IElementController)element).LogicalChildren.ToArray())
            {
                Walk(child, depth, tap, rowText);
            }
            if (ownTap != null && items.Count == before && rowText == null)
            {
                Add(depth, "view", "(tap)", ownTap);
            }
        }

        void DrawList(ListView list, int depth)
        {
            var controller = (IListViewController)list;
            Walk(controller.HeaderElement, depth, null, null);
            if (list.IsRefreshing)
            {
                Note(depth, "(refreshing)");
            }
            var templated = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            if (list.IsGroupingEnabled)
            {
                for (var g = 0; g < templated.Count; g++)
                {
                    var group = templated.GetGroup(g);
                    if (group.HeaderContent is ViewCell header)
                    {
                        // The header's texts on its line, its buttons (a group's title) below it.
                        var line = new Line { Depth = depth };
                        lines.Add(line);
                        var texts = new List<string>();
                        Walk(header.View, depth + 1, null, texts);
                        line.Text = "-- " + string.Join(" | ", texts.Where(t => t.Length > 0)) + " --";
                    }
                    else
                    {
                        Note(depth, "-- " + CellText(group.HeaderContent) + " --");
                    }
                    for (var i = 0; i < group.Count; i++)
                    {
                        DrawCell(list, group[i], depth, g, i);
                    }
                }
            }
            else
            {
                for (var i = 0; i < templated.Count; i++)
                {
                    DrawCell(list, templated[i], depth, -1, i);
                }
            }
            Walk(controller.FooterElement, depth, null, null);
        }

        void DrawCell(ListView list, Cell cell, int depth, int group, int index)
        {
            Func<string> tap = () => Do(Touchable(list) && cell.IsEnabled, () =>
            {
                if (group < 0)
                {
                    list.NotifyRowTapped(index, cell);
                }
                else
                {
                    list.NotifyRowTapped(group, index, cell);
                }
            });
            var selected = list.SelectedItem != null && Equals(list.SelectedItem, cell.BindingContext);
            switch (cell)
            {
                case ViewCell viewCell:
                    DrawRow(depth, tap, viewCell.View, selected);
                    break;
                case SwitchCell switchCell:
                    Add(depth, "switch", switchCell.Text + ": " + (switchCell.On ? "on" : "off"), () => Set(switchCell, SwitchCell.OnProperty, !switchCell.On));
                    break;
                case EntryCell entryCell:
                    Add(depth, "entry", entryCell.Label + ": " + entryCell.Text, null).Type = s =>
                    {
                        Set(entryCell, EntryCell.TextProperty, s);
                        ((IEntryCellController)entryCell).SendCompleted();
                        return null;
                    };
                    break;
                default:
                    Add(depth, "row", CellText(cell) + (selected ? " *" : ""), tap);
                    break;
            }
        }

        void DrawItems(ItemsView itemsView, int depth)
        {
            var source = itemsView.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            if (source.Count == 0)
            {
                if (itemsView.EmptyView is View emptyView)
                {
                    Walk(emptyView, depth, null, null);
                }
                else if (itemsView.EmptyView != null)
                {
                    Note(depth, itemsView.EmptyView.ToString());
                }
                return;
            }
            var views = realized.GetOrCreateValue(itemsView);
            var shown = new HashSet<object>();
            var grouped = itemsView is GroupableItemsView groupable && groupable.IsGrouped;
            foreach (var entry in source)
            {
                if (grouped)
                {
                    Note(depth, "-- " + entry + " --");
                }
                foreach (var item in grouped ? ((IEnumerable)entry).Cast<object>() : new[] { entry })
                {
                    shown.Add(item);
                    if (!views.TryGetValue(item, out var view))
                    {
                        var template = itemsView.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, itemsView) : itemsView.ItemTemplate;
                        view = template?.CreateContent() as View ?? new Label { Text = item?.ToString() };
                        view.BindingContext = item;
                        itemsView.AddLogicalChild(view);
                        views[item] = view;
                    }
                    var selectable = itemsView as SelectableItemsView;
                    var selected = selectable != null && (Equals(selectable.SelectedItem, item) || selectable.SelectedItems?.Contains(item) == true);
                    DrawRow(depth, TapOf(view) ?? (selectable == null || selectable.SelectionMode == SelectionMode.None ? null : () => Select(selectable, item)), view, selected);
                }
            }
            foreach (var gone in views.Keys.Where(k => !shown.Contains(k)).ToList())
            {
                itemsView.RemoveLogicalChild(views[gone]);
                views.Remove(gone);
            }
        }

        /// <summary>
        /// A list row: one line with the texts of its labels, then its interactive elements below it.
        /// </summary>
        void DrawRow(int depth, Func<string> tap, View content, bool selected)
        {
            var row = Add(depth, "row", "", tap);
            var texts = new List<string>();
            Walk(content, depth + 1, null, texts);
            row.Text = string.Join(" | ", texts.Where(t => t.Length > 0)) + (selected ? " *" : "");
        }

        static string Select(SelectableItemsView view, object item)
        {
            if (view.SelectionMode == SelectionMode.Single)
            {
                view.SelectedItem = item;
            }
            else if (view.SelectedItems.Contains(item))
            {
                view.SelectedItems.Remove(item);
            }
            else
            {
                view.SelectedItems.Add(item);
            }
            return null;
        }

        string Answer(string text)
        {
            var dialog = activity.Dialogs.LastOrDefault();
            bool Is(string button) => button != null && string.Equals(button.Trim(), text, StringComparison.OrdinalIgnoreCase);
            switch (dialog)
            {
                case AlertArguments alert when Is(alert.Accept) || Is(alert.Cancel):
                    activity.Dialogs.Remove(dialog);
                    alert.SetResult(Is(alert.Accept));
                    return null;
                case ActionSheetArguments sheet:
                    var chosen = new[] { sheet.Destruction, sheet.Cancel }.Concat(sheet.Buttons ?? Enumerable.Empty<string>()).FirstOrDefault(Is);
                    if (chosen == null)
                    {
                        break;
                    }
                    activity.Dialogs.Remove(dialog);
                    sheet.SetResult(chosen);
                    return null;
                case PromptArguments prompt:
                    activity.Dialogs.Remove(dialog);
                    prompt.SetResult(Is(prompt.Cancel) ? null : Is(prompt.Accept) ? prompt.InitialValue ?? "" : text);
                    return null;
                case null:
                    return "(no alert is open)";
            }
            return "(the alert has no button " + text + ")";
        }

        /// <summary>
        /// The back key: it closes the alert, else the popup, else goes to the activity (the page goes back).
        /// </summary>
        string Back()
        {
            var dialog = activity.Dialogs.LastOrDefault();
            if (dialog != null)
            {
                activity.Dialogs.Remove(dialog);
                switch (dialog)
                {
                    case AlertArguments alert:
                        alert.SetResult(false);
                        break;
                    case ActionSheetArguments sheet:
                        sheet.SetResult(null);
                        break;
                    case PromptArguments prompt:
                        prompt.SetResult(null);
                        break;
                }
                return null;
            }
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync();
                return null;
            }
            activity.OnBackPressed();
            return null;
        }

        string Scan(string file)
        {
            var pages = PopupNavigation.Instance.PopupStack.Reverse().Cast<Page>().ToList();
            var mainPage = Xamarin.Forms.Application.Current.MainPage;
            for (var page = mainPage.Navigation.ModalStack.LastOrDefault() ?? mainPage; page != null; page = (page as IPageContainer<Page>)?.CurrentPage)
            {
                pages.Add(page);
            }
            var scanner = (Element)pages.LastOrDefault(p => SeePicture(p) != null)
                ?? Camera(PopupNavigation.Instance.PopupStack.LastOrDefault() ?? pages.Last());
            if (scanner == null)
            {
                return "(no scanner is open)";
            }
            var path = Path.GetFullPath(file);
            if (!File.Exists(path))
            {
                return "(no file " + file + ")";
            }
            SeePicture(scanner).Invoke(scanner, new object[] { path });
            return null;
        }

        /// <summary>
        /// The camera on screen: a scanner page itself, or a camera view shown inside the page (a ZXingScannerView of
        /// the app's own layout) that is scanning.
        /// </summary>
        static Element Camera(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return null;
            }
            if (SeePicture(element) != null)
            {
                return element is Page || element.GetType().GetProperty("IsScanning")?.GetValue(element) as bool? == true ? element : null;
            }
            return ((IElementController)element).LogicalChildren.Select(Camera).FirstOrDefault(c => c != null);
        }

        // What a camera is shown a picture with.
        static MethodInfo SeePicture(Element element)
        {
            return element.GetType().GetMethod("SeePicture", new[] { typeof(string) });
        }

        static string Type(InputView input, string text, Action done)
        {
            if (!Touchable(input) || input.IsReadOnly)
            {
                return "(the field does not take text)";
            }
            var controller = (IElementController)input;
            controller.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            if (input.MaxLength >= 0 && text.Length > input.MaxLength)
            {
                text = text.Substring(0, input.MaxLength);
            }
            controller.SetValueFromRenderer(InputView.TextProperty, text);
            done();
            controller.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
            return null;
        }

        static string Pick(Picker picker, string text)
        {
            var index = picker.Items.IndexOf(text);
            if (index < 0)
            {
                index = picker.Items.ToList().FindIndex(i => string.Equals(i, text, StringComparison.OrdinalIgnoreCase));
            }
            if (index < 0)
            {
                return "(no choice " + text + ": " + string.Join(" | ", picker.Items) + ")";
            }
            return Set(picker, Picker.SelectedIndexProperty, index);
        }

        static string Click(View button)
        {
            return Do(Touchable(button), () =>
            {
                var controller = (IButtonController)button;
                controller.SendPressed();
                controller.SendReleased();
                controller.SendClicked();
            });
        }

        static string Set(Element element, BindableProperty property, object value)
        {
            if (element is VisualElement visual && !Touchable(visual))
            {
                return "(it is disabled)";
            }
            ((IElementController)element).SetValueFromRenderer(property, value);
            return null;
        }

        /// <summary>
        /// A touch reaches a view that is enabled and that neither it nor a parent passes through (InputTransparent, a
        /// layout's cascading to its children); else it is as if disabled.
        /// </summary>
        static bool Touchable(VisualElement view)
        {
            for (Element element = view; element is VisualElement visual; element = element.Parent)
            {
                if (visual.InputTransparent && (visual == view || (visual as Layout)?.CascadeInputTransparent != false))
                {
                    return false;
                }
            }
            return view.IsEnabled;
        }

        static string Do(bool enabled, Action action)
        {
            if (!enabled)
            {
                return "(it is disabled)";
            }
            action();
            return null;
        }

        static Func<string> TapOf(View view)
        {
            var taps = view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
            if (taps.Count == 0)
            {
                return null;
            }
            var single = taps.Where(t => t.NumberOfTapsRequired <= 1).ToList();
            return () => Do(Touchable(view), () => (single.Count > 0 ? single : taps).ForEach(t => t.SendTapped(view)));
        }

        static string LabelText(Label label)
        {
            var text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
            return Flat(Transform(text, label.TextTransform));
        }

        static string CellText(Cell cell)
        {
            switch (cell)
            {
                case TextCell textCell:
                    return textCell.Text + (string.IsNullOrEmpty(textCell.Detail) ? "" : " | " + textCell.Detail);
                case ViewCell viewCell:
                    var texts = new List<string>();
                    new ScreenView(null).Walk(viewCell.View, 0, null, texts);
                    return string.Join(" | ", texts.Where(t => t.Length > 0));
                default:
                    return cell?.BindingContext?.ToString() ?? "";
            }
        }

        static string Field(string placeholder, string text)
        {
            return string.IsNullOrEmpty(placeholder) ? text ?? "" : placeholder + ": " + text;
        }

        static string Source(ImageSource source)
        {
            return source is FileImageSource file ? file.File : source is UriImageSource uri ? uri.Uri?.ToString() : "";
        }

        static string Transform(string text, TextTransform transform)
        {
            text = text ?? "";
            return transform == TextTransform.Uppercase ? text.ToUpperInvariant() : transform == TextTransform.Lowercase ? text.ToLowerInvariant() : text;
        }

        static string Flat(string text)
        {
            return string.Join(" | ", (text ?? "").Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0));
        }

        static string Disabled(bool enabled)
        {
            return enabled ? "" : " (disabled)";
        }

        static string Buttons(params string[] buttons)
        {
            return string.Join(" ", buttons.Where(b => !string.IsNullOrEmpty(b)).Select(b => "[" + b + "]"));
        }

        Line Add(int depth, string kind, string text, Func<string> tap)
        {
            var line = new Line { Depth = depth, Kind = kind, Text = text, Tap = tap, Number = items.Count + 1 };
            lines.Add(line);
            items.Add(line);
            return line;
        }

        void Note(int? depth, string text)
        {
            lines.Add(new Line { Depth = depth ?? 0, Text = text });
        }

        sealed class Line
        {
            public int Number;
            public int Depth;
            public string Kind;
            public string Text;
            public Func<string> Tap;
            public Func<string, string> Type;
            public Func<string, string> Pick;
        }
    }
}
