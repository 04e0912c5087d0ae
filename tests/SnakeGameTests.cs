/*
 * Drives the snake game form from xUnit, reaching its private fields, handlers and timer_Tick
 * through reflection rather than waiting for real ticks or key presses. Each test moves the snake
 * one step per Tick call, then reads back the head, body queue, color matrix and control state.
 * Dot and power-up placement is steered by writing point_pos directly, or by swapping the game's
 * random for Draws, which replays chosen numbers. Cells are (x, y) on a 30 by 30 board.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Game = global::Snake_game.Snake_game;
using Settings = global::Snake_game.Properties.Settings;

// WinForms under Mono wants all forms on one thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Snake_game.Tests
{
    /// <summary>
    /// Each test opens the form as Program.Main does and drives it through its own handlers;
    /// the timer is stopped so that only the test's timer_Tick calls move the snake.
    /// </summary>
    public class SnakeGameTests : IDisposable
    {
        /// <summary>
        /// Binding flags for the game's private instance fields and methods, which every helper
        /// below reads or calls.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// xUnit builds a new class instance per test, so each test starts from a fresh form and a
        /// fresh round.
        /// </summary>
        readonly Game game = new Game();

        /// <summary>
        /// Runs once, before any test constructs a form, so the variable is already set when the
        /// game first touches its settings.
        /// </summary>
        static SnakeGameTests()
        {
            // Keeps the saved Recorde of the tests out of the user's own settings.
            string dir = Path.Combine(Path.GetTempPath(), "snake_game_tests_" + Guid.NewGuid());
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dir);
        }

        public SnakeGameTests()
        {
            // Show comes before Stop because Form1_Load, raised by Show, starts the timer.
            game.Show();
            Get<Timer>("timer").Stop();
        }

        /// <summary>
        /// xUnit calls this after each test, so each test's form is torn down before the next is
        /// built.
        /// </summary>
        public void Dispose() => game.Dispose();

        /// <summary>
        /// A misspelt name makes GetField return null, and the test then fails with a
        /// NullReferenceException rather than an assertion message.
        /// </summary>
        T Get<T>(string name) => (T)typeof(Game).GetField(name, Private).GetValue(game);
        void Set(string name, object value) => typeof(Game).GetField(name, Private).SetValue(game, value);
        void Call(string name, params object[] args) => typeof(Game).GetMethod(name, Private).Invoke(game, args);
        /// <summary>
        /// The form itself is passed as the sender, as the timer's own event would pass it.
        /// </summary>
        void Tick(int times = 1) { for (int i = 0; i < times; i++) Call("timer_Tick", game, EventArgs.Empty); }
        // Raises KeyDown on the control, so the designer's wiring runs as for a real key press.
        static void Press(Control control, Keys key) =>
            typeof(Control).GetMethod("OnKeyDown", Private).Invoke(control, new object[] { new KeyEventArgs(key) });
        /// <summary>
        /// Read anew on every access, so each assertion sees the position after the latest Tick.
        /// </summary>
        Position Head => Get<Position>("player_pos");
        Color[,] Matriz => Get<Color[,]>("matriz");
        /// <summary>
        /// Tests park the dot at (0,29), a corner off every path they drive, so that it is never
        /// eaten by accident.
        /// </summary>
        void PutDot(int x, int y)
        {
            Set("point_pos", new Position { X = x, Y = y });
            Call("atualizar_matriz");
        }
        /// <summary>
        /// Cast flattens the two-dimensional array, so this counts the matching cells over the
        /// whole board.
        /// </summary>
        int Cells(Color color) => Matriz.Cast<Color>().Count(c => c == color);

        [Fact]
        public void Start_lays_the_grid_a_snake_of_four_and_one_dot()
        {
            // 900 picture boxes means one per cell of the 30 by 30 board.
            Assert.Equal(900, game.Controls.OfType<PictureBox>().Count());
            Assert.Equal((5, 5), (Head.X, Head.Y));
            Assert.Equal(4, Get<int>("player_size"));
            Assert.Equal('d', Get<char>("player_direction"));
            Position dot = Get<Position>("point_pos");
            // Exactly one white cell shows that the only thing drawn white at start is the dot.
            Assert.Equal(1, Cells(Color.White));
            Assert.Equal(Color.White, Matriz[dot.X, dot.Y]);
        }

        [Fact]
        public void Arrow_keys_turn_on_the_next_tick_but_never_back()
        {
            PutDot(0, 29);
            Press(game, Keys.Left); // the opposite of 'd'
            Tick();
            Assert.Equal((6, 5), (Head.X, Head.Y));
            // A key sent to a child control still turns the snake, but only the following Tick
            // moves the head.
            Press(Get<TextBox>("textBox_speed"), Keys.Up);
            Assert.Equal((6, 5), (Head.X, Head.Y));
            Tick();
            Assert.Equal((6, 4), (Head.X, Head.Y));
            Press(Get<CheckBox>("checkBox_ai"), Keys.Down); // the opposite of 'f'
            Tick();
            Assert.Equal((6, 3), (Head.X, Head.Y));
        }

        [Fact]
        public void Eating_the_dot_grows_the_snake_scores_and_places_a_new_dot()
        {
            PutDot(0, 29);
            Tick(4);
            // After four steps, the body queue holds four positions, matching the starting size.
            Assert.Equal(4, Get<Queue<Position>>("player_body").Count);
            PutDot(10, 5);
            Tick();
            Assert.Equal(1, Get<int>("score"));
            Assert.Equal("Score: 1\nRecorde: " + Settings.Default.Recorde, Get<Label>("label_score").Text);
            Position dot = Get<Position>("point_pos");
            // A new dot is placed at once on the eating tick, while the growth to five shows only
            // on the tick after.
            Assert.NotEqual((10, 5), (dot.X, dot.Y));
            Assert.Equal(Color.White, Matriz[dot.X, dot.Y]);
            Tick();
            Assert.Equal(5, Get<Queue<Position>>("player_body").Count);
        }

        [Fact]
        public void The_wall_and_the_body_each_end_the_round_and_it_starts_again()
        {
            PutDot(0, 29);
            Press(game, Keys.Up);
            Tick(5); // the head reaches (5,0)
            // A nonzero score lets the restart check prove that the score is reset to 0.
            Set("score", 3);
            Tick(); // into the wall
            AssertRestarted(new[] { (5, 0), (5, 1), (5, 2), (5, 3) });

            PutDot(0, 29);
            Tick(4); // right to (9,5)
            Press(game, Keys.Down); Tick();
            Press(game, Keys.Left); Tick();
            Press(game, Keys.Up); Tick(); // onto its own tail at (8,5)
            AssertRestarted(new[] { (8, 5), (9, 5), (9, 6), (8, 6) });
        }

        void AssertRestarted((int x, int y)[] body)
        {
            // The digits after the first character of a box's name give its index n, so x = n % 30
            // and y = n / 30; for example, 155 is (5,5).
            var red = game.Controls.OfType<PictureBox>().Where(p => p.BackColor == Color.Red)
                .Select(p => int.Parse(p.Name.Substring(1))).Select(n => (n % 30, n / 30));
            // Both sides are sorted, since control order says nothing about body order; the red
            // cells are the dead snake left on the board.
            Assert.Equal(body.OrderBy(c => c), red.OrderBy(c => c));
            Assert.True(Get<bool>("player_alive"));
            Assert.Equal(0, Get<int>("score"));
            Assert.Equal((5, 5), (Head.X, Head.Y));
            Assert.Empty(Get<Queue<Position>>("player_body"));
        }

        [Fact]
        public void The_speed_box_sets_the_tick_in_ms_and_empty_gives_1()
        {
            TextBox speed = Get<TextBox>("textBox_speed");
            Timer timer = Get<Timer>("timer");
            speed.Text = "120";
            Assert.Equal(120, timer.Interval);
            speed.Text = "";
            Assert.Equal(1, timer.Interval);
        }

        [Fact]
        public void The_AI_box_steers_toward_the_dot_and_away_from_the_wall()
        {
            // The box's handler focuses Form.ActiveForm, which needs the window manager to activate the form.
            game.Activate();
            // Polls for up to 100 × 20 ms, about 2 seconds, pumping messages so activation can
            // happen.
            for (int i = 0; i < 100 && Form.ActiveForm != game; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Get<CheckBox>("checkBox_ai").Checked = true;
            PutDot(5, 10);
            Tick();
            // With the dot straight below at (5,10), the AI turns down, away from the 'd' the
            // round started with.
            Assert.Equal((5, 6), (Head.X, Head.Y));

            PutDot(0, 29);
            Get<CheckBox>("checkBox_ai").Checked = false;
            Press(game, Keys.Right);
            Tick(23); // right along row 6 to (28,6)
            PutDot(0, 6); // behind the head
            Get<CheckBox>("checkBox_ai").Checked = true;
            Tick(2);
            // Head at (29,5) and still alive: the AI neither doubled back over its body toward the
            // dot nor left the board past column 29.
            Assert.Equal((29, 5), (Head.X, Head.Y));
            Assert.True(Get<bool>("player_alive"));
        }

        /// <summary>Gives the game's draws in the order listed, then random ones.</summary>
        class Draws : Random
        {
            readonly Queue<int> values;
            public Draws(params int[] values) { this.values = new Queue<int>(values); }
            /// <summary>
            /// Queued values come back whatever min and max are, so a test can hand the game any
            /// number.
            /// </summary>
            public override int Next(int min, int max) => values.Count > 0 ? values.Dequeue() : base.Next(min, max);
        }

        [Fact]
        public void After_a_dot_a_power_up_may_be_placed_and_Slow_down_runs_its_ticks()
        {
            Get<TextBox>("textBox_speed").Text = "100";
            // With the dot eaten at (6,5), the game draws x and y for the new dot, then the
            // power-up draw.
            Set("random", new Draws(20, 20, 0)); // new dot at (20,20), then a draw of 0
            PutDot(6, 5);
            Tick();
            Assert.Equal(0, Cells(Color.Blue) + Cells(Color.Orange));

            // A draw of 1 is Slow down; its first cell, the dot's, is taken, so it goes to the next.
            Set("random", new Draws(21, 21, 1, 21, 21, 9, 5));
            PutDot(7, 5);
            Tick();
            Assert.Equal(Color.Blue, Matriz[9, 5]);
            Assert.Equal(Color.White, Matriz[21, 21]);

            Tick(2); // onto (9,5)
            // Slow down makes the interval 4 × 100 = 400 ms; one tick plus 19 more brings it back
            // to the box's 100.
            Assert.Equal(400, Get<Timer>("timer").Interval);
            Assert.Equal("Slow down", Get<Label>("label_powerup").Text);
            Tick(19);
            Assert.Equal(100, Get<Timer>("timer").Interval);
            Assert.Equal("", Get<Label>("label_powerup").Text);

            // A round that ends during an effect ends it: the next round's Slow down runs its own 20 ticks.
            Set("random", new Draws(20, 20, 1, 28, 7));
            Press(game, Keys.Down);
            PutDot(28, 6);
            Tick(2); // onto Slow down at (28,7)
            Press(game, Keys.Right);
            Tick(2); // into the wall
            Set("random", new Draws(20, 20, 1, 8, 5));
            PutDot(6, 5);
            Tick(3); // onto Slow down at (8,5)
            // Still 400 and not 1600, so the effect from the lost round did not carry over onto
            // this one.
            Assert.Equal(400, Get<Timer>("timer").Interval);
            Tick(19);
            Assert.Equal(100, Get<Timer>("timer").Interval);
            Assert.Equal("", Get<Label>("label_powerup").Text);
        }

        [Theory]
        [InlineData("100", 50)]
        [InlineData("", 1)]
        public void Speed_up_halves_the_tick_but_not_below_1_ms(string speed, int halved)
        {
            Get<TextBox>("textBox_speed").Text = speed;
            Set("random", new Draws(20, 20, 2, 8, 5)); // new dot, then Speed up at (8,5)
            PutDot(6, 5);
            Tick(3);
            // Halving 100 gives 50; halving 1 would give 0, so the interval stays at 1.
            Assert.Equal(halved, Get<Timer>("timer").Interval);
            Assert.Equal("Speed up", Get<Label>("label_powerup").Text);
        }

        [Fact]
        public void Esc_pauses_and_resumes_and_Try_again_starts_a_new_round()
        {
            Timer timer = Get<Timer>("timer");
            Button try_again = Get<Button>("button1_try_again");
            // The WinForms timer fires only while messages are pumped, and nothing here pumps
            // them, so the head still moves only by Tick.
            timer.Start(); // as Form1_Load left it
            PutDot(0, 29);
            Tick(2);
            game.CancelButton.PerformClick(); // what Esc does
            Assert.False(timer.Enabled);
            Assert.True(try_again.Enabled);
            game.CancelButton.PerformClick();
            Assert.True(timer.Enabled);
            Assert.False(try_again.Enabled);
            // Pausing and resuming keeps the head at (7,5), where the two ticks left it.
            Assert.Equal((7, 5), (Head.X, Head.Y));

            game.CancelButton.PerformClick();
            try_again.PerformClick();
            Assert.Equal((5, 5), (Head.X, Head.Y));
            Assert.True(timer.Enabled);
            game.CancelButton.PerformClick();
            // Esc still pauses after Try again has started a new round.
            Assert.False(timer.Enabled);
        }

        [Fact]
        public void A_new_record_is_saved_when_the_form_closes()
        {
            Settings.Default.Recorde = 0;
            Settings.Default.Save();
            PutDot(6, 5);
            Tick();
            // The record follows the score in memory at once, on the eating tick.
            Assert.Equal(1, Settings.Default.Recorde);
            game.Close();
            Settings.Default.Recorde = 0;
            // Reload reads the stored value back, so getting 1 shows that Close saved the new
            // record.
            Settings.Default.Reload();
            Assert.Equal(1, Settings.Default.Recorde);
        }
    }
}
