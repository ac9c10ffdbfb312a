// The app started as the launcher starts it, against the sample database that stubs/serve runs.
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Launcher;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AmazingFacts.Tests
{
    /// <summary>
    /// Each test gets a fresh Host and output, but Looper.MainLooper, Console.Out and environment
    /// variables are process-wide, which is why the assembly turns off parallel tests.
    /// </summary>
    public class AppTests
    {
        readonly StringWriter output = new StringWriter();
        readonly Host host = new Host();

        string Start()
        {
            Console.SetOut(output);
            host.Start();
            return host.Screen();
        }

        // Taps the nth numbered line of the screen that starts with text.
        string Tap(string screen, string text, int nth = 0)
        {
            // The captured number goes to Host.Tap and a new screen is returned; with text "image
            // ft7" the line "[9] image ft7.png" taps 9. Too few matches for nth throws from the
            // MatchCollection indexer.
            host.Tap(int.Parse(Regex.Matches(screen, $@"\[(\d+)\] {Regex.Escape(text)}")[nth].Groups[1].Value));
            return host.Screen();
        }

        [Fact]
        public void StartShowsTheCarouselTilesAndThisAppsPopups()
        {
            var screen = Start();

            Assert.Contains("ads SDK initialised", output.ToString());
            Assert.Contains("carousel of 2", screen);
            Assert.Equal(2, Regex.Matches(screen, @"\] image of \d+ bytes").Count);
            Assert.Equal(7, Regex.Matches(screen, @"\] image ft\d\.png").Count);
            Assert.Matches(@"\] button Rate\n.*\] button Share\n.*\] button More Apps\n.*\] button Privacy Policy\n", screen);
            Assert.Contains("image http://127.0.0.1:8766/promo.png\nlabel Try our new app\nlabel Life Hacks\n", screen);
            Assert.Contains("label Enjoying the facts? Rate us", screen);
            Assert.DoesNotContain("quotes", screen);
        }

        [Fact]
        public void WithoutANetworkTheStartAndTheLatestTileAlert()
        {
            // unshare -rn runs the launcher, via dotnet and Host's own assembly, as a mapped root
            // user in a new network namespace, so it has no network.
            var launcher = Process.Start(new ProcessStartInfo("unshare", $"-rn dotnet {typeof(Host).Assembly.Location}")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            });
            launcher.StandardInput.Write("tap 9\n");
            // Closing standard input ends Program's read loop after the one tap, so ReadToEnd
            // returns once the launcher exits.
            launcher.StandardInput.Close();
            var text = launcher.StandardOutput.ReadToEnd();

            Assert.Contains("[9] image ft7.png", text);
            Assert.Equal(2, Regex.Matches(text, @"alert Alert: No internet connectivity \[Ok\]").Count);
            Assert.DoesNotContain("carousel", text);
            Assert.DoesNotContain("sheet", text);
        }

        [Fact]
        public void TilesOpenTheSheetWithTheirCategoryFactsAndBanner()
        {
            var screen = Tap(Start(), "image ft1.png");

            Assert.Contains("sheet\n  label random\n", screen);
            Assert.Contains("  label Bananas are berries\n  label Botanically a banana is a berry, and a strawberry is not.\n", screen);
            Assert.Contains("  label Venus spins backwards\n", screen);
            Assert.Contains("  label Sharks predate trees\n", screen);
            Assert.Contains("  banner ad ca-app-pub-0000000000000000/0000000000\n", screen);
            Assert.Contains("banner ad ca-app-pub-0000000000000000/0000000000 loaded", output.ToString());

            // cl1 closes the sheet; Host.Print skips an invisible view together with all its
            // children.
            screen = Tap(screen, "image cl1.png");
            Assert.DoesNotContain("sheet", screen);

            screen = Tap(screen, "image ft6.png");
            Assert.Contains("sheet\n  label places\n  [", screen);
            // The shark fact, already in ft1's list, must appear exactly once on the new screen.
            Assert.Single(Regex.Matches(screen, "label Sharks predate trees"));
        }

        [Fact]
        public void CarouselItemsOpenTheirVideoWithAnInterstitial()
        {
            var screen = Tap(Start(), "image of");

            // Assert.Equal on the whole screen proves the video page stands alone, with no tab
            // lines.
            Assert.Equal("label Honey never spoils\nvideo https://videos.example/honey.mp4\n", screen);
            Assert.Contains("interstitial ad ca-app-pub-0000000000000000/0000000001 shown", output.ToString());

            host.Back();
            // After Back the tab screen returns, and nth 1 picks the second carousel image.
            screen = Tap(host.Screen(), "image of", 1);
            Assert.Equal("label An octopus has three hearts\nvideo https://videos.example/octopus.mp4\n", screen);
        }

        [Fact]
        public async Task PromoWithOnlyAVideoShowsItsPlayer()
        {
            using var http = new HttpClient();
            var url = $"http://{Environment.GetEnvironmentVariable("FIREBASE_DATABASE_EMULATOR_HOST")}/serverMessage2/-lifehacks/.json";
            var promo = await http.GetStringAsync(url);
            await http.PutAsync(url, new StringContent("{\"isvisible\": \"facts\", \"message\": \"Watch\", \"videoUrl\": \"https://videos.example/promo.mp4\"}"));
            // The promo node is saved first and put back in finally, so other tests still read the
            // original.
            try
            {
                var screen = Start();

                Assert.Matches(@"video https://videos.example/promo.mp4\n.*\nlabel Watch\n", screen);
                Assert.DoesNotContain("promo.png", screen);
            }
            finally
            {
                await http.PutAsync(url, new StringContent(promo));
            }
        }

        [Fact]
        public void ShareAndTheRateTabHandTheirWorkToAndroid()
        {
            var screen = Tap(Start(), "button Share");
            Assert.Matches(@"start activity: \{action android.intent.action.CHOOSER, .*\{action android.intent.action.SEND, type text/plain, .*TEXT: Hi This app is really awesome contains lot of interesting.*\}\}, android.intent.extra.TITLE: Life Hacks\}", output.ToString());

            screen = Tap(Tap(screen, "tab Rate"), "image TabIcons/rate1.png");
            Assert.Contains("open https://play.google.com/store/apps/details?id=com.sampledev.factsapp\n", output.ToString());

            Tap(screen, "image TabIcons/rate2.png");
            Assert.Contains("TITLE: Interesting Facts}", output.ToString());
        }

        [Fact]
        public void AnUnreachableDatabaseCollapsesTheCarouselAndStopsTheSpinner()
        {
            var database = Environment.GetEnvironmentVariable("FIREBASE_DATABASE_EMULATOR_HOST");
            // Nothing is expected to listen on port 1, so each database read fails.
            Environment.SetEnvironmentVariable("FIREBASE_DATABASE_EMULATOR_HOST", "127.0.0.1:1");
            try
            {
                var screen = Start();

                Assert.DoesNotContain("carousel", screen);
                Assert.DoesNotContain("spinner", screen);
                Assert.Contains("sheet\n  label science\n  [", Tap(screen, "image ft3.png"));
                // The failure must be handled in the app: one escaping to the looper would print
                // "exception:".
                Assert.DoesNotContain("exception", output.ToString());
                Tap(screen, "button Share");
                Assert.Contains("start activity", output.ToString());
            }
            finally
            {
                // Restored in finally, since the other tests read the same process-wide variable.
                Environment.SetEnvironmentVariable("FIREBASE_DATABASE_EMULATOR_HOST", database);
            }
        }
    }
}
