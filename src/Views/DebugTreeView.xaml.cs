/*
 * Builds a lazily loaded file tree rooted at the desktop for the debug window. A folder with any
 * contents gets one placeholder child named "-", which lets the tree show an expander. Expanding a
 * node, or the root when the view is created, replaces that placeholder on the UI thread with the
 * real child folders and then the files. OpenNodeCommand passes a file's path to the action
 * supplied through SetArg1.
 */
using LUE;
using LUE.Binder;
using LUE.Binding;
using LUE.Interfaces;
using LUE.IO;
using LUE.Systems;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace AnalyzeUI.Preview.Views
{
    /// <summary>
    /// DebugTreeView.xaml 的交互逻辑
    /// </summary>
    public partial class DebugTreeView : UserControl
    {
        public DebugTreeView()
        {
            InitializeComponent();
        }
    }

    public class DebugTreeView_Model : ViewModel, IViewModelArgs1
    {
        public sealed class FileNodeCollection : ObservableCollection<FileNode> { }
        private FileNodeCollection items;
        public FileNodeCollection Items
        {
            get => items;
            private set => SetValue(ref items, value);
        }

        protected override async Task OnViewCreatedAsync()
        {
            await base.OnViewCreatedAsync().ConfigureAwait(false);
            // The desktop node itself is never shown. Its Items become the root list, and
            // expanding it at once swaps its placeholder for the desktop's contents.
            FileNode desktop = new FileNode(SystemPath.Desktop, true);
            Items = desktop.Items;
            await desktop.OnExpandAsync().ConfigureAwait(false);
        }

        public Command<FileNode> OpenNodeCommand => GetCommand<FileNode>(node =>
        {
            // A null node counts as a folder here, so it is ignored along with real folders. A
            // file opens only if an action was set.
            if (node?.IsFolder ?? true)
                return;

            this.openFileAction?.Invoke(node.Path);
        });

        public sealed class FileNode : Model, IAsyncTreeNode
        {
            /// <summary>
            /// Placeholder constructor. OnExpandAsync looks for the "-" name to tell that a folder
            /// has not been loaded yet.
            /// </summary>
            private FileNode() : base()
            {
                Path = string.Empty;
                NodeName = "-";
            }

            public FileNode(string path, bool isFolder) : base()
            {
                Path = path;
                NodeName = Path.GetFileName();
                IsFolder = isFolder;

                if (!isFolder)
                    return;

                // Only whether any entry exists is checked. A folder that can't be listed, e.g.
                // for lack of access, gets no placeholder and so looks empty.
                try
                {
                    if (path.GetFolders().Any() || path.GetFiles().Any())
                        Items.Add(new FileNode());
                }
                catch { }
            }

            public string NodeName { get; }
            public string Path { get; }
            public bool IsFolder { get; }

            private BitmapImage icon;
            /// <summary>
            /// The icon is fetched at size 64 on first access and cached in the field.
            /// </summary>
            public BitmapImage Icon => icon ?? (icon = Helpers.FileIconHelper.GetIcon(Path, Helpers.IconOptions.IconOnly, 64));

            public FileNodeCollection Items => GetValue(() => new FileNodeCollection());

            public bool IsExpanded
            {
                get => GetValue<bool>();
                set => SetValue(value, () =>
                {
                    // Collapsing does nothing. Expanding starts loading on a worker thread, and
                    // OnExpandAsync itself marshals the changes to the dispatcher.
                    if (!value)
                        return;
                    Task.Run(OnExpandAsync);
                });
            }

            public async Task OnExpandAsync()
            {
                // Only a node holding exactly the placeholder gets loaded. Already loaded nodes
                // and empty folders return at once, so expanding a node again does not reload it.
                if (Items.Count != 1 || Items[0].NodeName != "-")
                    return;

                await MyApp.InvokeAsync(() =>
                {
                    Items.Clear();
                    try
                    {
                        foreach (var item in Path.GetFolders())
                        {
                            // Each child is guarded on its own, so one failing entry does not stop
                            // the rest. The outer try covers failure to list the folder itself.
                            try
                            {
                                Items.Add(new FileNode(item, true));
                            }
                            catch { }
                        }
                    }
                    catch { }

                    // Files are added after all the folders, so folders are listed first.
                    try
                    {
                        foreach (string item in Path.GetFiles())
                        {
                            try
                            {
                                Items.Add(new FileNode(item, false));
                            }
                            catch { }
                        }
                    }
                    catch { }
                }, DispatcherPriority.Background).ConfigureAwait(false);
            }
        }

        private Action<string> openFileAction;
        /// <summary>
        /// An argument that is not an Action&lt;string&gt; is ignored, and any earlier action stays
        /// in place.
        /// </summary>
        public void SetArg1(object arg)
        {
            if (arg is Action<string> a)
            {
                this.openFileAction = a;
            }
        }
    }
}
