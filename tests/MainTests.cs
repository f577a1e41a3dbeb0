using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

// フォームを並列で動かすとMonoのWindows Formsが落ちるため、並列実行を止める
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsApp1.Tests
{
    public class MainTests
    {
        private const string InstallRoot = @"SOFTWARE\Microsoft\Office\14.0\Access\InstallRoot";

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
                Assert.False(form.btn_sysytem_download.Visible);
                Assert.True(form.Visible);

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
                    Assert.Equal(!installed, form.lbl_file.Visible);
                    Assert.Equal(!installed, form.lbl_filename.Visible);
                    Assert.Equal(!installed, form.btn_ダウンロード.Visible);
                    Assert.True(form.btn_sysytem_download.Visible);
                    Assert.Equal(installed, form.btn_sysytem_download.Enabled);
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
                    Console.SetOut(output);
                    form.btn_ダウンロード.PerformClick();

                    Assert.Contains("https://www.microsoft.com/ja-jp/download/details.aspx?id=10910", output.ToString());
                    Assert.True(form.btn_sysytem_download.Enabled);
                }
            }
            finally
            {
                Console.SetOut(console);
            }
        }
    }
}
