using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Finglow.Tests
{
    /// <summary>
    /// The dialogs on the started program: each opened by its view command, then driven with the messages a
    /// user's clicks send (WM_COMMAND of a button, WM_NOTIFY of the list and tree, label edits).
    /// </summary>
    public unsafe class UiDialogTests : IDisposable
    {
        private readonly string data = Path.Combine(Path.GetTempPath(), "fg2k-ui-" + Guid.NewGuid().ToString("N"));

        public UiDialogTests()
        {
            Assert.Equal(0, UiStartTests.Started.Value.Code);
            Directory.CreateDirectory(Path.Combine(data, "jobs"));
            File.WriteAllText(Path.Combine(data, "db00.dat"), "0");
            File.WriteAllText(Path.Combine(data, "db01.dat"), "1");
            File.WriteAllText(Path.Combine(data, "jobs", "v1.job"), "v");
            Module1.UiEnvSet(0, data);
        }

        public void Dispose() => Directory.Delete(data, true);

        /// <summary>The view command opens its dialog; returns the dialog's window.</summary>
        private static HWND__* Open(uint command, string cls)
        {
            Command(command);
            for (int h = Module1.afxWindows.Count; h > 0; h--)
            {
                AfxWindow w = Module1.afxWindows[h - 1];
                if (!w.Destroyed && w.Object != 0 && Module1.AfxClassOf((void*)w.Object)?.Name == cls)
                {
                    return (HWND__*)h;
                }
            }
            throw new InvalidOperationException(cls + " did not open");
        }

        /// <summary>A menu command, sent to the frame as the user's click sends it.</summary>
        private static void Command(uint id) => Module1.SendMessageA(Module1.AfxHandle(Module1.afxMainWnd), 273, id, 0);

        private static HWND__* Item(HWND__* dlg, uint id) => Module1.GetDlgItem(dlg, id);

        private static AfxWindow Win(HWND__* h) => Module1.AfxWindowOf(h);

        private static void Click(HWND__* dlg, uint id) => Module1.AfxClick(Item(dlg, id));

        /// <summary>A click (NM_CLICK -2, NM_DBLCLK -3, NM_RCLICK -5) on file i of the list.</summary>
        private static void ClickFile(HWND__* dlg, int i, int code = -2) => Module1.AfxClickItem(Item(dlg, 1652), i, code);

        /// <summary>A click on the tree's folder of that name, opened first with its button (the data folder for null).</summary>
        private static void ClickFolder(HWND__* dlg, string name)
        {
            HWND__* tree = Item(dlg, 1651);
            int item = name == null ? Admin(dlg)->rootItem : Module1.AfxTreeItems(tree).FindIndex(t => t.Text == name) + 1;
            Module1.SendMessageA(tree, 4354, 2, item);
            Module1.SendMessageA(tree, 4363, 9, item);
        }

        private static myFileAdmin* Admin(HWND__* dlg) => (myFileAdmin*)(Win(dlg).Object + 1384);

        [Fact]
        public void FileAdministrationShowsTheDataFolderAndAcceptsAFileWithOk()
        {
            HWND__* dlg = Open(Module1.ID_FILE_ADMIN, "CAdminFiles");
            Assert.Equal(new[] { "db00.dat", "db01.dat" }, Win(Item(dlg, 1652)).Items);
            Assert.Equal(0, Win(Item(dlg, 1752)).Enabled ? 1 : 0);
            ClickFolder(dlg, "jobs");
            Assert.Equal(new[] { "v1.job" }, Win(Item(dlg, 1652)).Items);
            ClickFile(dlg, 0);
            Assert.Equal(Path.Combine(data, "jobs", "v1.job"), Win(Item(dlg, 1670)).Text);
            Assert.True(Win(Item(dlg, 1679)).Enabled && Win(Item(dlg, 1671)).Enabled && Win(Item(dlg, 1752)).Enabled);
            myFileAdmin* fa = Admin(dlg);
            Click(dlg, 1752);
            Assert.Null(Win(dlg));
            Assert.Equal(Path.Combine(data, "jobs", "v1.job"), new string(fa->chosen));
        }

        [Fact]
        public void OkAndDoubleClickWithoutAFileKeepTheDialogOpen_DoubleClickOnAFileAccepts()
        {
            HWND__* dlg = Open(Module1.ID_FILE_ADMIN, "CAdminFiles");
            Module1.SendMessageA(dlg, 273, 1, 0);
            Module1.AfxNotify(Item(dlg, 1652), -3);
            ClickFile(dlg, 1, -5);
            Assert.Equal(Path.Combine(data, "db01.dat"), Win(Item(dlg, 1670)).Text);
            myFileAdmin* fa = Admin(dlg);
            ClickFile(dlg, 1, -3);
            Assert.Null(Win(dlg));
            Assert.Equal(Path.Combine(data, "db01.dat"), new string(fa->chosen));
        }

        [Fact]
        public void RenameFromTheButtonMovesTheFile_ToAnExistingNameOrCancelledNothingMoves()
        {
            HWND__* dlg = Open(Module1.ID_FILE_ADMIN, "CAdminFiles");
            HWND__* list = Item(dlg, 1652);
            ClickFile(dlg, 1);
            Click(dlg, 1671);
            Module1.AfxEndLabelEdit(list, "db09.dat");
            Assert.False(File.Exists(Path.Combine(data, "db01.dat")));
            Assert.Equal("1", File.ReadAllText(Path.Combine(data, "db09.dat")));
            Assert.Equal(new[] { "db00.dat", "db09.dat" }, Win(list).Items);
            Assert.Equal(Path.Combine(data, "db09.dat"), Win(Item(dlg, 1670)).Text);

            Click(dlg, 1671);
            Module1.AfxEndLabelEdit(list, "db00.dat");
            Click(dlg, 1671);
            Module1.AfxEndLabelEdit(list, null);
            Assert.Equal("0", File.ReadAllText(Path.Combine(data, "db00.dat")));
            Assert.Equal("1", File.ReadAllText(Path.Combine(data, "db09.dat")));
            Assert.Equal(new[] { "db00.dat", "db09.dat" }, Win(list).Items);
            Assert.Equal(0, *(ushort*)(Win(dlg).Object + 1220));
        }

        [Fact]
        public void ATreeLabelRenamesItsFolder_TheDataFolderItselfRefusesTheEdit()
        {
            HWND__* dlg = Open(Module1.ID_FILE_ADMIN, "CAdminFiles");
            HWND__* tree = Item(dlg, 1651);
            Assert.False(Win(Item(dlg, 1671)).Enabled);
            Assert.Equal(0, Module1.SendMessageA(tree, 4366, 0, Admin(dlg)->rootItem));
            ClickFolder(dlg, "jobs");
            Click(dlg, 1671);
            Module1.AfxEndLabelEdit(tree, "work");
            Assert.True(File.Exists(Path.Combine(data, "work", "v1.job")));
            Assert.False(Directory.Exists(Path.Combine(data, "jobs")));
            ClickFile(dlg, 0);
            Assert.Equal(Path.Combine(data, "work", "v1.job"), Win(Item(dlg, 1670)).Text);
        }

        [Fact]
        public void DeleteRemovesTheFileAndItsEntry_TheLastFileOfAFolderLeavesItEmpty()
        {
            HWND__* dlg = Open(Module1.ID_FILE_ADMIN, "CAdminFiles");
            ClickFolder(dlg, "jobs");
            ClickFile(dlg, 0);
            Click(dlg, 1679);
            Assert.False(File.Exists(Path.Combine(data, "jobs", "v1.job")));
            Assert.True(Directory.Exists(Path.Combine(data, "jobs")));
            Assert.Empty(Win(Item(dlg, 1652)).Items);
            Assert.False(Win(Item(dlg, 1679)).Enabled || Win(Item(dlg, 1752)).Enabled);
            Assert.Equal(0, Module1.afxWaitCursor);
            Click(dlg, 1679);
            Assert.Equal(new[] { "db00.dat", "db01.dat", "jobs" }, Directory.GetFileSystemEntries(data, "*").Select(p => Path.GetFileName(p)).OrderBy(n => n, StringComparer.Ordinal));
        }

        [Fact]
        public void HelpAsksTheHelpFileAtTheDialogsTopic()
        {
            HWND__* dlg = Open(Module1.ID_FILE_ADMIN, "CAdminFiles");
            Click(dlg, 1268);
            Assert.Equal("Finglow2000.hlp 131", Module1.afxHelp);
        }

        [Fact]
        public void UserDataListHasAnOwnerDrawnHeader_ItsImageListIsFreedOnClose()
        {
            Module1.UiEnvSet(5, "Ann");
            Module1.UiEnvSet(6, "Acme");
            Module1.UiEnvSet(7, "V-101");
            HWND__* dlg = Open(Module1.ID_USER_DATA, "CDlgUserData");
            HWND__* header = Item(Item(dlg, 1720), 0);
            Assert.Equal(new[] { "Entry", "Value" }, Win(header).Items);
            Assert.Equal(new[] { "User\tAnn", "Company\tAcme", "Project\tV-101" }, Win(Item(dlg, 1720)).Items);
            Assert.All(Win(header).ItemData, fmt => Assert.Equal(0x8000u, fmt & 0x8000));
            int images = *(int*)(Win(dlg).Object + 168);
            Assert.Contains(images, Module1.afxImageLists);
            Click(dlg, 1);
            Assert.Null(Win(dlg));
            Assert.DoesNotContain(images, Module1.afxImageLists);
        }

        [Fact]
        public void EnvironmentOkKeepsGoodSettingsAndConvertsTheViewToItsUnits_ABadOneIsMarkedAndTheDialogStays()
        {
            Command(Module1.ID_ENG_DEFAULTS);
            Command(Module1.ID_ENG_CONVERT);
            HWND__* dlg = Open(Module1.ID_EDIT_ENV, "CEditEnvDlg");
            Assert.Equal(data, Win(Item(dlg, 1826)).Text);
            Assert.Equal("1", Win(Item(dlg, 1827)).Text);
            string[] typed = { data, "0", "x", "K", "10", "Ann", "Acme", "V-101" };
            for (int i = 0; i < 8; i++)
            {
                Win(Item(dlg, (uint)(1826 + i))).Text = typed[i];
            }
            foreach (var (id, bad) in new (uint, string)[] { (1827, "2"), (1826, Path.Combine(data, "none")) })
            {
                string good = Win(Item(dlg, id)).Text;
                Win(Item(dlg, id)).Text = bad;
                Click(dlg, 1);
                Assert.Equal((nint)Item(dlg, id), (nint)Module1.afxFocus);
                Assert.Equal(id - 1825, ((StdEnvData*)(Win(dlg).Object + 168))->bad);
                Assert.Equal("1", Module1.UiEnvText(Module1.UiEnv(), 1));
                Win(Item(dlg, id)).Text = good;
            }
            Click(dlg, 1);
            Assert.Null(Win(dlg));
            for (int i = 0; i < 8; i++)
            {
                Assert.Equal(typed[i], Module1.UiEnvText(Module1.UiEnv(), i));
            }
            Assert.Equal((0, "N/mm2"), (Module1.engUnits, Win(Module1.AfxHandle((CWnd*)((nint)Module1.afxDocTemplates[0].View + 4848))).Text));
            Module1.UiEnvSet(2, "0");
        }

        [Fact]
        public void PropertiesOkKeepsTitleAndAnExistingFolder_CancelDrops_AboutOpensFilled()
        {
            Module1.UiEnvSet(5, "Ann");
            Module1.UiEnvSet(7, "V-101");
            HWND__* props = Open(Module1.ID_EDIT_PROPS, "CEditProps");
            Assert.Equal("V-101", Win(Item(props, 1673)).Text);
            Assert.Equal(data, Win(Item(props, 1264)).Text);
            Win(Item(props, 1673)).Text = "V-102";
            Click(props, 2);
            Assert.Null(Win(props));
            Assert.Equal("V-101", Module1.UiEnvText(Module1.UiEnv(), 7));
            props = Open(Module1.ID_EDIT_PROPS, "CEditProps");
            Win(Item(props, 1673)).Text = "V-102";
            Win(Item(props, 1264)).Text = Path.Combine(data, "none");
            Click(props, 1);
            Assert.Equal((nint)Item(props, 1264), (nint)Module1.afxFocus);
            Win(Item(props, 1264)).Text = Path.Combine(data, "jobs");
            Click(props, 1);
            Assert.Null(Win(props));
            Assert.Equal(("V-102", Path.Combine(data, "jobs")), (Module1.UiEnvText(Module1.UiEnv(), 7), Module1.UiEnvText(Module1.UiEnv(), 0)));
            HWND__* about = Open(Module1.ID_APP_ABOUT, "CAboutDlg");
            Assert.Equal("Finglow2000", Win(Item(about, 1561)).Text);
            Assert.StartsWith("Version ", Win(Item(about, 1559)).Text);
            Assert.Equal("Ann", Win(Item(about, 1560)).Text);
            Click(about, 1);
            Assert.Null(Win(about));
        }
    }
}
