/*
 * Drives the Main form through its buttons and checks which controls show, what the labels say and
 * what the download buttons do. Tests run one at a time against a throwaway Mono registry, so the
 * runtime check sees only keys a test creates. The system download test answers the form's dialogs
 * from a UI timer and serves setup bytes from a local HttpListener. It then checks the saved file
 * and the request count.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

// フォームを並列で動かすとMonoのWindows Formsが落ちるため、並列実行を止める
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsApp1.Tests
{
    public class MainTests
    {
        /// <summary>
        /// A test creates this key to stand for an installed runtime.
        /// </summary>
        private const string InstallRoot = @"SOFTWARE\Microsoft\Office\14.0\Access\InstallRoot";

        /// <summary>
        /// Runs once before any test in the class touches Registry. The fresh GUID folder keeps
        /// each run's keys apart from the machine and from earlier runs.
        /// </summary>
        static MainTests()
        {
            //マシンのレジストリを使わず、テスト専用の一時フォルダをMonoのレジストリにする
            string store = Path.Combine(Path.GetTempPath(), "WindowsApp1.Tests.registry." + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", store);
        }

        [Fact]
        public void 起動時は結果とダウンロード部分が非表示で終了で閉じる()
        {
            using (var form = new Main())
            {
                form.Show();
                Assert.False(form.lbl_runtime_result.Visible);
                Assert.False(form.lbl_file.Visible);
                Assert.False(form.lbl_filename.Visible);
                Assert.False(form.btn_ダウンロード.Visible);
                Assert.False(form.lbl_system_exp.Visible);
                Assert.False(form.lbl_system_exp_2.Visible);
                Assert.False(form.btn_system_download.Visible);
                Assert.True(form.Visible);

                // Clicking close must both hide and dispose the form.
                form.btn_close.PerformClick();
                Assert.False(form.Visible);
                Assert.True(form.IsDisposed);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void チェック開始でランタイムの有無を表示する(bool installed)
        {
            // Only the installed case creates the key; the other case relies on the empty registry
            // set up by the static constructor.
            if (installed)
            {
                Registry.LocalMachine.CreateSubKey(InstallRoot).Close();
            }
            try
            {
                using (var form = new Main())
                {
                    form.Show();
                    form.btn_実行.PerformClick();

                    Assert.True(form.lbl_runtime_result.Visible);
                    // Download controls show only when the runtime is missing. System download
                    // always shows but is enabled only when the runtime is installed, so
                    // installed=false gives a visible lbl_file and a disabled btn_system_download.
                    Assert.Equal(!installed, form.lbl_file.Visible);
                    Assert.Equal(!installed, form.lbl_filename.Visible);
                    Assert.Equal(!installed, form.btn_ダウンロード.Visible);
                    Assert.True(form.btn_system_download.Visible);
                    Assert.Equal(installed, form.btn_system_download.Enabled);
                    Assert.True(form.lbl_system_exp.Visible);
                    Assert.True(form.lbl_system_exp_2.Visible);
                    if (installed)
                    {
                        Assert.Equal("Access2010のランタイムはインストールされています。", form.lbl_runtime_result.Text);
                    }
                    else
                    {
                        Assert.StartsWith("「ダウンロードページ」ボタンをクリックし", form.lbl_runtime_result.Text);
                        Assert.Equal("AccessRuntime_x86_ja-jp.exe", form.lbl_filename.Text);
                    }
                }
            }
            finally
            {
                // Removes the whole Office tree without throwing if it was never created, so the
                // next case starts empty.
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Office", false);
            }
        }

        [Fact]
        public void ランタイムダウンロードでダウンロードページを開く()
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            try
            {
                using (var form = new Main())
                {
                    form.Show();
                    form.btn_実行.PerformClick();
                    // Output is redirected only after the check, so only what the download button
                    // prints is captured.
                    Console.SetOut(output);
                    form.btn_ダウンロード.PerformClick();

                    Assert.Contains("https://www.microsoft.com/ja-jp/download/details.aspx?id=10910", output.ToString());
                    // With no runtime key the check leaves system download disabled; clicking the
                    // download page button is what enables it.
                    Assert.True(form.btn_system_download.Enabled);
                }
            }
            finally
            {
                // Restores the real console even when an assertion fails.
                Console.SetOut(console);
            }
        }

        /// <summary>
        /// The cases are save with a working server, cancel, and save against a failing server.
        /// Cancelling must send no request, and a 500 reply must leave no file.
        /// </summary>
        [Theory]
        [InlineData(true, true)]
        [InlineData(false, true)]
        [InlineData(true, false)]
        public void システムダウンロードで保存先にセットアップファイルを保存する(bool save, bool served)
        {
            byte[] setup = { 0x4D, 0x5A, 1, 2, 3 };
            int requests = 0;
            string target = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "setup_32.exe");
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:8765/");
            listener.Start();
            // Only one request is accepted, so a second download attempt would get no reply.
            listener.BeginGetContext(result =>
            {
                HttpListenerContext context = listener.EndGetContext(result);
                // Counted on the listener thread and read after the form is disposed.
                requests++;
                //インターネット越しのサーバーのように、少し遅れて答える
                System.Threading.Thread.Sleep(300);
                //配れないときはサーバーエラーを返す
                context.Response.StatusCode = served ? 200 : 500;
                // The body is sent even with status 500, so the test passes only if the form does
                // not save an error reply.
                context.Response.OutputStream.Write(setup, 0, setup.Length);
                context.Response.Close();
            }, null);

            //保存ダイアログとインストール確認にUIスレッドのタイマーで答える
            var timer = new Timer { Interval = 100 };
            // A Windows Forms timer ticks on the UI thread, so it still fires while the form's
            // modal dialogs run their own message loop.
            timer.Tick += delegate
            {
                // Copied to a list because clicking can close forms while the loop runs.
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                {
                    // The save dialog is found by a ComboBox holding the default file name. Its
                    // text becomes the full target path before Save or Cancel is clicked.
                    ComboBox name = Find<ComboBox>(open, c => c.Text == "setup_32.exe");
                    if (name != null)
                    {
                        name.Text = target;
                        Find<Button>(open, c => c.Text == (save ? "Save" : "Cancel")).PerformClick();
                    }
                    // Any No or OK button is clicked, which declines the install prompt and
                    // dismisses messages.
                    Button answer = Find<Button>(open, c => c.Text == "No" || c.Text == "OK");
                    if (answer != null)
                    {
                        answer.PerformClick();
                    }
                }
            };
            try
            {
                using (var form = new Main())
                {
                    form.Show();
                    form.btn_実行.PerformClick();
                    form.btn_ダウンロード.PerformClick();
                    timer.Start();
                    form.btn_system_download.PerformClick();
                }
                // A file exists only when saving was chosen and the server answered 200.
                Assert.Equal(save && served, File.Exists(target));
                Assert.Equal(save ? 1 : 0, requests);
                if (save && served)
                {
                    Assert.Equal(setup, File.ReadAllBytes(target));
                }
            }
            finally
            {
                timer.Dispose();
                listener.Close();
                // Deletes the GUID folder along with anything saved in it.
                Directory.Delete(Path.GetDirectoryName(target), true);
            }
        }

        /// <summary>
        /// Depth-first search in control order that returns the first T passing match, or null when
        /// none does. For example, a Button inside a Panel is found by recursing into the Panel.
        /// </summary>
        private static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                T found = child as T;
                // A child that is not a match is still searched, so matches nested inside it are
                // found.
                if (found == null || !match(found))
                {
                    found = Find(child, match);
                }
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
