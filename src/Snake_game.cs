/*
 * Runs a snake game on a 30 by 30 grid of 10-pixel PictureBoxes, with the state held in a Color
 * matrix indexed [x, y] that is copied onto the boxes after each move. Form load builds the boxes
 * and the two power-ups, then calls start_game, which resets the round and starts a WinForms
 * timer. Each timer tick moves the head one cell and checks walls and body against the matrix
 * drawn on the previous tick. It also grows the snake on the white point and runs any power-up
 * effect. Power-ups share one tick counter and the saved interval timer_intr, which their effects
 * change and later restore. The record score is kept in user settings and written to disk when the
 * form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace Snake_game
{
    /// <summary>
    /// Value type, so assigning a Position, as when player_pos is queued, stores a copy rather than
    /// a shared reference.
    /// </summary>
    internal struct Position //estrutura personalizada de posição
    {
        private int x;
        private int y;
        public int Y { get => y; set => y = value; }
        public int X { get => x; set => x = value; }
    };
    public partial class Snake_game : Form
    {
        /// <summary>
        /// Cells per side; the matrix, the PictureBox count (30 × 30 = 900) and every bounds check
        /// depend on it.
        /// </summary>
        static int grid_size = 30;
        static int pixel_size = 10;
        static int spacing = 0;
        /// <summary>
        /// Amount taken off timer_intr each time a point is eaten; at 0 the interval does not
        /// change between points.
        /// </summary>
        int interval_decremention = 0;
        Color[,] matriz= new Color[grid_size,grid_size]; //matriz de cores que corresponde cada posição a cor que cada cor que devera estar em cada pixel da tela

        /// <summary>
        /// After Form1_Load this keeps the last box created, the bottom-right cell, which is used
        /// to place the try-again button and the score label.
        /// </summary>
        PictureBox pixel;
        Position player_pos=new Position();
        Position point_pos = new Position();
        /// <summary>
        /// Also used by the power-ups as the interval saved before an effect, to be restored when
        /// it ends.
        /// </summary>
        int timer_intr; //o intervalo do timer
        /// <summary>
        /// The most recently added cell is the head; the queue is trimmed from the front so it
        /// never holds more than player_size cells.
        /// </summary>
        Queue<Position> player_body=new Queue<Position>(); //lista de pixels ocupado pelo jogador
        char player_direction; //direção do movimento que o jogador deve executar (d=direita,e=esquerda,f=frente,t=trás)
        /// <summary>
        /// Direction actually used on the current tick; key handling compares against it so that
        /// several presses between ticks cannot reverse the snake onto itself.
        /// </summary>
        char player_last_direction;
        List<Position> power_ups_pos=new List<Position>(); //lista de posições correspondentes aos power_ups na tela

        Color player_color = Color.GreenYellow;
        Color player_dead_color = Color.Red;
        Color background_color = Color.Black;
        Color point_color = Color.White;
        Random random = new Random();

        bool is_paused=false;
        bool player_alive;
        int player_size;
        int score;
        

        /// <summary>
        /// Shared by both power-ups: it counts ticks since the active effect began, and 0 means no
        /// effect is running.
        /// </summary>
        int tick=0; //usado para controlar o intervalo e a durabilidade dos power_ups
        /// <summary>
        /// Filled by set_power_ups in Form1_Load; start_game walks this array, so it must be filled
        /// before the first round starts.
        /// </summary>
        Power_Up[] Powers=new Power_Up[2];
        Power_Up speed_up = new Power_Up();
        Power_Up slow_down = new Power_Up();


        public Snake_game()
        {
            InitializeComponent();
        }
        void start_game()
        {
            // Needs Powers filled, or p would be null here.
            foreach(Power_Up p in Powers) //remove os power-ups da tela
            {
                p.placed= false;
                p.on= false;
            }
            tick = 0; //nenhum efeito continua na nova rodada
            label_powerup.Text = "";
            score = 0;
            is_paused = false;
            player_alive = true;
            player_pos.X = 5;
            player_pos.Y = 5;
            player_direction = 'd';
            player_last_direction = player_direction;
            player_size = 4;
            // spawn_point only accepts background cells, so it needs the matrix to hold background
            // colours.
            spawn_point();
            player_body.Clear();
            reset_matriz();
            spawn_point();
            timer_intr= 10;
            timer.Interval = timer_intr;
            // TryParse writes 0 into timer_intr when the text is empty or not a number, so that
            // case falls to the 1 ms branch below; a WinForms Timer rejects intervals below 1.
            int.TryParse(textBox_speed.Text, out timer_intr);
            if (timer_intr > 0) timer.Interval = timer_intr;
            else timer.Interval = 1;
            timer.Start();

            

        }
        /// <summary>
        /// Draws random cells until one holds the background colour, so it does not return while no
        /// background cell exists.
        /// </summary>
        void spawn_point()
        {
            bool posto=false;
            do
            {
                point_pos.X=random.Next(0,grid_size);
                point_pos.Y = random.Next(0, grid_size);
                // Comparing with the background colour keeps the point off the body and the
                // power-ups.
                if(matriz[point_pos.X, point_pos.Y] == background_color)
                {
                    matriz[point_pos.X, point_pos.Y] = point_color;
                    atualizar_matriz();
                    posto = true;
                    
                }
            } while (!posto);
            
        }
        /// <summary>
        /// Paints every body cell red and shows that frame, then clears the matrix. The
        /// PerformClick restarts the round at once, and the red frame stays on screen until the
        /// first tick repaints it.
        /// </summary>
        void player_died()
        {
            player_alive = false;
            timer.Stop();
            // The indices are read as [y, x], but the loops cover the whole square, so every cell
            // is still checked.
            for(int x=0;x<grid_size;x++)
            {
                for(int y=0;y<grid_size;y++)
                {
                    if (matriz[y, x] == player_color)
                    {
                        matriz[y, x] = player_dead_color;
                    }
                }
            }
            atualizar_pictures();
            reset_matriz();
            // The button must be enabled first, because PerformClick does nothing on a disabled
            // button.
            button1_try_again.Enabled = true;
            button1_try_again.PerformClick();
        }
        
        void reset_matriz()
        {
            // Walks all cells with one index: x = i % 30, y = i / 30, so i = 31 clears [1, 1].
            for (int i = 0; i < grid_size * grid_size; i++)
                matriz[i % grid_size, i / grid_size] = background_color;
        }

        /// <summary>
        /// Rebuilds the frame in layers: background first, then the body, then placed power-ups,
        /// then the point last, so the point's white wins over any other colour on the same cell.
        /// </summary>
        void atualizar_matriz()
        {
            if (player_alive)
            {
                for (int y = 0; y < grid_size; y++) //limpa a matriz alterando a cor de cada pixel para a cor de fundo
                {
                    for (int x = 0; x < grid_size; x++)
                    {
                        if (matriz[x, y] != Color.Crimson)
                            matriz[x, y] = background_color;
                    }
                }
                foreach (Position p in player_body) //coloca a cor do player em cada posição de seu corpo 
                {
                    matriz[p.X, p.Y] = player_color;
                }
                //atualiza os power-ups
                foreach (Power_Up p in Powers)
                {
                    if (p.placed == true)
                        matriz[p.X, p.Y] = p.Pixel_color;
                }
                matriz[point_pos.X, point_pos.Y] = point_color; //coloca a cor do ponto no lugar do ponto

            }
            
        }
        void atualizar_pictures()
        {
            // Only the grid cells are PictureBoxes on this form; each name is "p" followed by its
            // creation index.
            foreach (Control c in this.Controls) //percorre todos os controles
            {
                if (c is PictureBox) //se for uma picturebox
                {
                    // Drops the leading "p", so "p65" gives 65.
                    int picture_name = int.Parse(c.Name.Substring(1,c.Name.Length -1));
                    int pos_x = posicao(picture_name).X; //descobre a posição na matriz com base no nome 
                    int pos_y = posicao(picture_name).Y;
                    c.BackColor = matriz[pos_x, pos_y]; //muda a cor da picturebox
                }
               
            }
        }
        /// <summary>
        /// Turns a creation index into grid coordinates by subtracting 30 per row: 65 becomes 35
        /// with y = 1, then 5 with y = 2, giving (5, 2), which is the same as (65 % 30, 65 / 30).
        /// </summary>
        Position posicao(int value)
        {
            int pos_x = 0;
            int pos_y = 0;
            Position p = new Position();
            do
            {
                if (value > grid_size-1) //grid_size=30
                {
                    value -= grid_size;
                    pos_y++;
                }
                else
                {
                    pos_x = value;
                    break;
                }
            } while (pos_x!=value);
            
            p.X = pos_x;
            p.Y = pos_y;
            return p;
        }
        private void Form1_Load(object sender, EventArgs e)
        {

            set_power_ups();
            Point pos = new Point(10, 10);
            int count = 0;
            // The outer loop is the row (y) and the inner loop the column (x), so the box named
            // p{count} maps to matriz[count % 30, count / 30], matching posicao.
            for (int i = 0; i < grid_size; i++) //percorre o grid colocando 1 picturebox por iteração
            {
                for (int j = 0; j < grid_size; j++)
                {
                    pixel = new PictureBox();
                    //create control
                    pixel.Name = "p" + count; //definir o nome como numerico na ordem
                    pixel.Size = new Size(pixel_size, pixel_size);
                    pixel.BackColor = background_color;
                    matriz[j,i]=background_color;

                    pixel.Location = pos; //colocar na posição no grid

                    //Add to the main form
                    this.Controls.Add(pixel);

                    // Steps 10 pixels to the right per cell, so the grid spans from 10 to 310 on
                    // both axes.
                    pos.X += pixel_size + spacing;
                    count++;
                }
                pos.Y += pixel_size + spacing; //desce em relação ao y
                pos.X = 10; //reseta a posição x para o começo
            }
            button1_try_again.Location = new Point(20, pixel.Location.Y + 20);
            label_score.Location = new Point((pixel.Location.X) + 20, 20);


            start_game(); //inica o jogo
        }
        private void timer_Tick(object sender, EventArgs e)
        {
            
            if (player_alive)
            {
                label_speed.Text = "\nspeed: " + timer.Interval;
                // Fixed at the start of the tick, before the AI or the move, so Form1_KeyDown
                // judges reversals against the direction really taken.
                player_last_direction = player_direction;
                if (checkBox_ai.Checked == true)
                    Ai_step();

                // Mapping used throughout: 'd' is x+1, 'e' is x-1, 'f' is y-1 (up on screen) and
                // 't' is y+1.
                if (player_direction == 'd') //mover para direita
                {
                    player_pos.X += 1;
                }
                if (player_direction == 'e') //mover para esquerda
                {
                    player_pos.X -= 1;
                }
                if (player_direction == 'f') //mover para frente
                {
                    player_pos.Y -= 1;
                }
                if (player_direction == 't') //mover para tras
                {
                    player_pos.Y += 1;
                }
                // The bounds test must come first, because indexing matriz with -1 or 30 would
                // throw.
                if (player_pos.X > grid_size - 1 || player_pos.Y > grid_size - 1 || player_pos.X < 0 || player_pos.Y < 0) //caso saia da tela
                {
                    player_died(); //caso o jogador morra
                }
                else if (matriz[player_pos.X, player_pos.Y] == player_color) //caso saia para onde tem o corpo
                {
                    player_died(); //caso o jogador morra
                }
                else //sem condições de morte
                {

                    // The head is queued before the growth test, so during the first ticks of a
                    // round the body grows one cell per tick until it reaches player_size (4).
                    Position p;//arruma a fila de corpos das posiçoes    
                    p=new Position();
                    p.X = player_pos.X;
                    p.Y = player_pos.Y;
                    player_body.Enqueue(p);
                    if (player_body.Count > player_size)
                    {
                        player_body.Dequeue();
                    }



                    // This still reads the previous frame, where the point's cell is white; the
                    // head has not been drawn yet.
                    if (matriz[player_pos.X, player_pos.Y] == point_color) //caso tenha pego o ponto,aumenta o tamanho
                    {
                        player_size += 1;
                        score++;
                        if (score > Properties.Settings.Default.Recorde)
                            Properties.Settings.Default.Recorde = score;


                        // Keeps the interval at least 1 ms, the Timer's minimum.
                        if (timer_intr + interval_decremention < 1) //para que fique mais rapido
                            timer_intr = 1;
                        else
                            timer_intr -= interval_decremention;
                        timer.Interval= timer_intr;
                        // The record is only changed in memory here; it reaches disk in save, on
                        // form close.
                        label_score.Text = "Score: " + score+"\nRecorde: "+ Properties.Settings.Default.Recorde;

                        //spawnar o ponto
                        spawn_point();

                        int on_count = 0; 
                        int placed_count = 0;
                        // Clearing placed on every power-up removes any uneaten one from the board
                        // before spawn_powerup adds at most one new one.
                        foreach (Power_Up p1 in Powers)
                        {
                            p1.placed = false;
                            if (p1.on == true)
                                on_count++;
                            if (p1.placed == true)
                                placed_count++;//reset em todos os power-ups para que somente 1 spawne como máximo
                        }
                        spawn_powerup();
                    }

                    foreach(Power_Up p2 in Powers)
                    {
                        // Fires when the head lands on a power-up colour, and again on every later
                        // tick while that power-up is on. Each call advances the shared tick until
                        // effect_end restores the interval.
                        if (p2.Pixel_color == matriz[player_pos.X, player_pos.Y] || p2.on==true)
                        {
                            // Clears the cell, though the next atualizar_matriz rebuilds the whole
                            // frame anyway.
                            matriz[player_pos.X, player_pos.Y] = background_color;
                            p2.Effect.Invoke();
                        }
                    }
                    atualizar_matriz();
                    atualizar_pictures();
                }
            }
        }
        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            // The non-short-circuit & still evaluates both sides of the bool test. Each key is
            // refused when it would point straight back along player_last_direction.
            if (e.KeyCode == Keys.Left & player_last_direction != 'd') //tecla esquerda
                player_direction = 'e';
            if (e.KeyCode == Keys.Up & player_last_direction != 't') //tecla para cima
                player_direction = 'f';
            if (e.KeyCode == Keys.Right & player_last_direction != 'e') //tecla para direita
                player_direction = 'd';
            if (e.KeyCode == Keys.Down & player_last_direction != 'f') //tecla para baixo
                player_direction = 't';

        }

        /// <summary>
        /// Marks each of the four moves as allowed when the next cell is on the grid, is not in
        /// player_body, and is not a reversal. It then steps greedily toward the point, horizontal
        /// first.
        /// </summary>
        void Ai_step()
        {
            bool direita = false;
            bool esquerda = false;
            bool cima = false;
            bool baixo = false;
            Position temp_pos = player_pos;
            int val;

            //caso a cobra consiga mover para o x+1 é direita
            val = player_body.Where(h=>h.X == temp_pos.X + 1 && h.Y == temp_pos.Y).Count();
            val += player_body.Where(h => h.X == temp_pos.X + 1 && h.Y == temp_pos.Y + 1 && h.X == temp_pos.X + 1 && h.Y == temp_pos.Y - 1).Count();
            if (player_pos.X < grid_size - 1 && val == 0 && 'e' != player_last_direction)
            {
                direita = true;
            }
            //caso a cobra consiga mover para o x-1 é esquerda
            val = player_body.Where(h => h.X == temp_pos.X - 1 && h.Y == temp_pos.Y).Count();
            val += player_body.Where(h=> h.X == temp_pos.X - 1 && h.Y == temp_pos.Y+1 && h.X == temp_pos.X - 1 && h.Y == temp_pos.Y - 1).Count();
            if (player_pos.X > 0 && val == 0 && 'd' != player_last_direction)
            {
                esquerda = true;
            }
            //caso a cobra consiga mover para o y-1 é para cima
            val = player_body.Where(h => h.X == temp_pos.X  && h.Y == temp_pos.Y-1).Count();
            val += player_body.Where(h => h.X == temp_pos.X + 1 && h.Y == temp_pos.Y - 1 +1 && h.X == temp_pos.X - 1 && h.Y == temp_pos.Y - 1).Count();
            if (player_pos.Y > 0 && val == 0 && 't' != player_last_direction)
            {
                cima = true;
            }
            //caso a cobra consiga mover para o y+1 é para baixo
            val = player_body.Where(h => h.X == temp_pos.X && h.Y == temp_pos.Y+1).Count();
            val += player_body.Where(h => h.X == temp_pos.X + 1 && h.Y == temp_pos.Y + 1 + 1 && h.X == temp_pos.X - 1 && h.Y == temp_pos.Y + 1).Count();
            if (player_pos.Y < grid_size - 1 && val == 0 && 'f' != player_last_direction)
            {
                baixo = true;
            }


            // The start value is always replaced, because one of the branches below always assigns
            // dir.
            char dir = player_last_direction;

            if (player_pos.X < point_pos.X && direita == true) //move horizontal
            {
                dir = 'd';
            }
            else if (player_pos.X > point_pos.X && esquerda == true) //move horizontal
            { 
                dir = 'e';
            }
            else if (player_pos.Y < point_pos.Y && baixo == true) //move vertical
            {
                dir = 't';
            }
            else if (player_pos.Y > point_pos.Y && cima == true) //move vertical
            {
                dir = 'f';
            }
            else //move onde for possível
            {
                
                if (direita == true)
                {
                    dir = 'd';
                }
                else if (esquerda == true)
                {
                    dir = 'e';
                }
                else if (cima == true)
                {
                    dir = 'f';
                }
                else
                {
                    dir = 't';
                }
            }
            player_direction =dir;
        }
        

        /// <summary>
        /// Esc (the form's CancelButton) stops the round, and Esc again resumes it.
        /// </summary>
        public void pause()
        {
            if (is_paused == true)
            {
                timer.Start();
                button1_try_again.Enabled = false;
            }
                
            else
            {
                timer.Stop();
                button1_try_again.Enabled = true;
            }
            is_paused = !is_paused;
        }
        /// <summary>
        /// Also reached from player_died through PerformClick, so a death restarts the game at
        /// once.
        /// </summary>
        private void button1_try_again_Click(object sender, EventArgs e)
        {
            button1_try_again.Enabled = false;
            start_game();
        }


        
        void spawn_powerup()
        {
            // Gives 0, 1 or 2; only codes 1 and 2 exist, so a draw of 0 spawns no power-up.
            int power_spawn = random.Next(0, Powers.Length+1);
            foreach (Power_Up p in Powers)
            {
                if (p.code == power_spawn)
                {

                    bool placed = false;
                    // Retries random cells until a background one is found. The return also stops
                    // the foreach once the power-up is placed.
                    while (placed == false) //verifica se o power-up pode ser spammado ali
                    {
                        int p_pos_x = random.Next(0, grid_size);
                        int p_pos_y = random.Next(0, grid_size);
                        if (matriz[p_pos_x, p_pos_y] == background_color)
                        {
                            matriz[p_pos_x, p_pos_y] = p.Pixel_color;
                            p.X = p_pos_x;
                            p.Y = p_pos_y;
                            p.placed = true;
                            return;
                        }
                    }
                }
            }
           
        }
        void save()
        {
            Properties.Settings.Default.Save();
        }
        void set_power_ups()
        {
            //slow_dow----------------------------------
            slow_down.code=1;
            slow_down.Effect= effect_slow_down;
            slow_down.Pixel_color= Color.Blue;
            slow_down.on = false;
            slow_down.placed = false;
            // ticks is how many ticks the effect lasts, counted by the shared tick field: 20 for
            // slow down and 50 for speed up.
            slow_down.ticks = 20;
            slow_down.name = "Slow down";
            //speed_up-------------------------------
            speed_up.code = 2;
            speed_up.Effect = effect_speed_up;
            speed_up.Pixel_color = Color.Orange;
            speed_up.on = false;
            speed_up.placed = false;
            speed_up.ticks=50;
            speed_up.name="Speed up";
            //---------------------------------------
            Powers[0] = slow_down;
            Powers[1] = speed_up;
        }
        void effect_speed_up()
        {
            // Runs on every tick while the power-up is on. The interval is set again each time
            // from the saved timer_intr, and effect_end restores it once the count is reached.
            effect(speed_up);
            // Halves the saved interval: 300 ms becomes 150 ms, and 1 ms stays at the 1 ms minimum.
            int new_speed = Convert.ToInt32(timer_intr * 0.5);
            if (new_speed > 0) timer.Interval = new_speed;
            else timer.Interval = 1;
            effect_end(speed_up);
        }
        void effect_slow_down()
        {
            effect(slow_down);
            // A fixed 400 ms per tick, whatever the current speed.
            timer.Interval = 400;
            effect_end(slow_down);
        }
        /// <summary>
        /// Only the first call of an effect (tick == 0) saves the current interval and sets on. A
        /// second power-up taken while one is running sees tick above 0, so it keeps the first
        /// saved interval and its own on flag stays false.
        /// </summary>
        void effect(Power_Up power)
        {
            power.placed = false;
            if (tick == 0)
            {
                timer_intr = timer.Interval; //salva o intervalo do timer para depois
                power.on = true;
            }
            tick++;
            label_powerup.Text = power.name;
        }
        void effect_end(Power_Up power)
        {
            // Example: slow down starts at tick 1 and ends on the call where tick reaches 20,
            // which puts back the interval saved in effect and frees tick for the next power-up.
            if (tick >= power.ticks)
            {
                timer.Interval = timer_intr;
                power.on = false;
                tick = 0;
                label_powerup.Text = "";
            }
        }

        /// <summary>
        /// Saving on close is the only place the record is written to disk.
        /// </summary>
        private void Snake_game_FormClosing(object sender, FormClosingEventArgs e)
        {
            save();
        }

        private void button_pause_Click(object sender, EventArgs e)
        {
            pause();
        }

        private void checkBox_ai_CheckedChanged(object sender, EventArgs e)
        {
            // Gives focus back to the form after the click, so arrow keys reach Form1_KeyDown
            // again.
            ActiveForm.Focus();
        }

        private void checkBox_ai_KeyDown(object sender, KeyEventArgs e)
        {
            // The form has no key preview, so keys pressed while a control has focus go to that
            // control; forwarding them keeps the arrow keys steering.
            Form1_KeyDown(sender, e);
        }

        private void textBox_speed_TextChanged(object sender, EventArgs e)
        {
            
            // Writes the parsed value straight into timer_intr, so typing a speed also changes the
            // interval that a running power-up will restore. Text that does not parse gives 0 and
            // so 1 ms.
            int.TryParse(textBox_speed.Text, out timer_intr);
            if (timer_intr > 0) timer.Interval = timer_intr;
            else timer.Interval = 1;

        }

        private void textBox_speed_KeyDown(object sender, KeyEventArgs e)
        {
            Form1_KeyDown(sender, e);
        }
    }
    
    /// <summary>
    /// Plain data holder for one power-up; the form's methods read and set its fields directly.
    /// </summary>
    internal class Power_Up
    {
        /// <summary>
        /// Matched against the random draw in spawn_powerup.
        /// </summary>
        public int code;
        public string name;
        /// <summary>
        /// Called each tick while the power-up is triggered or on.
        /// </summary>
        public Action Effect;
        public Color Pixel_color;
        /// <summary>
        /// True while the effect is running; it keeps Effect being invoked on every tick.
        /// </summary>
        public bool on;
        public int ticks;
        /// <summary>
        /// Grid cell, only meaningful while placed is true.
        /// </summary>
        public int X;
        public int Y;
        public bool placed=false;
    }
}
