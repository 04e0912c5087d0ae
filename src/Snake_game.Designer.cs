namespace Snake_game
{
    partial class Snake_game
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.button1_try_again = new System.Windows.Forms.Button();
            this.label_score = new System.Windows.Forms.Label();
            this.label_speed = new System.Windows.Forms.Label();
            this.label_powerup = new System.Windows.Forms.Label();
            this.label_hist = new System.Windows.Forms.Label();
            this.button_pause = new System.Windows.Forms.Button();
            this.checkBox_ai = new System.Windows.Forms.CheckBox();
            this.textBox_speed = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // timer
            // 
            this.timer.Interval = 300;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // button1_try_again
            // 
            this.button1_try_again.Enabled = false;
            this.button1_try_again.Location = new System.Drawing.Point(38, 357);
            this.button1_try_again.Name = "button1_try_again";
            this.button1_try_again.Size = new System.Drawing.Size(75, 23);
            this.button1_try_again.TabIndex = 0;
            this.button1_try_again.Text = "Try again";
            this.button1_try_again.UseVisualStyleBackColor = true;
            this.button1_try_again.Click += new System.EventHandler(this.button1_try_again_Click);
            // 
            // label_score
            // 
            this.label_score.AutoSize = true;
            this.label_score.Location = new System.Drawing.Point(373, 20);
            this.label_score.Name = "label_score";
            this.label_score.Size = new System.Drawing.Size(47, 13);
            this.label_score.TabIndex = 1;
            this.label_score.Text = "Score: 0";
            // 
            // label_speed
            // 
            this.label_speed.AutoSize = true;
            this.label_speed.Location = new System.Drawing.Point(383, 65);
            this.label_speed.Name = "label_speed";
            this.label_speed.Size = new System.Drawing.Size(0, 13);
            this.label_speed.TabIndex = 2;
            // 
            // label_powerup
            // 
            this.label_powerup.AutoSize = true;
            this.label_powerup.Location = new System.Drawing.Point(370, 110);
            this.label_powerup.Name = "label_powerup";
            this.label_powerup.Size = new System.Drawing.Size(35, 13);
            this.label_powerup.TabIndex = 3;
            this.label_powerup.Text = "label1";
            // 
            // label_hist
            // 
            this.label_hist.AutoSize = true;
            this.label_hist.Location = new System.Drawing.Point(366, 208);
            this.label_hist.Name = "label_hist";
            this.label_hist.Size = new System.Drawing.Size(54, 13);
            this.label_hist.TabIndex = 4;
            this.label_hist.Text = "Historico: ";
            // 
            // button_pause
            // 
            this.button_pause.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_pause.Location = new System.Drawing.Point(495, 100);
            this.button_pause.Name = "button_pause";
            this.button_pause.Size = new System.Drawing.Size(75, 23);
            this.button_pause.TabIndex = 5;
            this.button_pause.TabStop = false;
            this.button_pause.Text = "pause";
            this.button_pause.UseVisualStyleBackColor = true;
            this.button_pause.Click += new System.EventHandler(this.button_pause_Click);
            // 
            // checkBox_ai
            // 
            this.checkBox_ai.AutoSize = true;
            this.checkBox_ai.Location = new System.Drawing.Point(495, 208);
            this.checkBox_ai.Name = "checkBox_ai";
            this.checkBox_ai.Size = new System.Drawing.Size(36, 17);
            this.checkBox_ai.TabIndex = 6;
            this.checkBox_ai.Text = "AI";
            this.checkBox_ai.UseVisualStyleBackColor = true;
            this.checkBox_ai.CheckedChanged += new System.EventHandler(this.checkBox_ai_CheckedChanged);
            this.checkBox_ai.KeyDown += new System.Windows.Forms.KeyEventHandler(this.checkBox_ai_KeyDown);
            // 
            // textBox_speed
            // 
            this.textBox_speed.Location = new System.Drawing.Point(369, 144);
            this.textBox_speed.Name = "textBox_speed";
            this.textBox_speed.Size = new System.Drawing.Size(100, 20);
            this.textBox_speed.TabIndex = 7;
            this.textBox_speed.TextChanged += new System.EventHandler(this.textBox_speed_TextChanged);
            this.textBox_speed.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_speed_KeyDown);
            // 
            // Snake_game
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.CancelButton = this.button_pause;
            this.ClientSize = new System.Drawing.Size(613, 439);
            this.Controls.Add(this.textBox_speed);
            this.Controls.Add(this.checkBox_ai);
            this.Controls.Add(this.button_pause);
            this.Controls.Add(this.label_hist);
            this.Controls.Add(this.label_powerup);
            this.Controls.Add(this.label_speed);
            this.Controls.Add(this.label_score);
            this.Controls.Add(this.button1_try_again);
            this.Name = "Snake_game";
            this.Text = "Form1";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Snake_game_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.Button button1_try_again;
        private System.Windows.Forms.Label label_score;
        private System.Windows.Forms.Label label_speed;
        private System.Windows.Forms.Label label_powerup;
        private System.Windows.Forms.Label label_hist;
        private System.Windows.Forms.Button button_pause;
        private System.Windows.Forms.CheckBox checkBox_ai;
        private System.Windows.Forms.TextBox textBox_speed;
    }
}
