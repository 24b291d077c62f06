namespace PluginMatroxCamera
{
    partial class FormBeckhoffTwinCat
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBoxPort = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxIPAddress = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.labelStatusConnection = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxModelClass = new System.Windows.Forms.TextBox();
            this.checkBoxOverrideCam = new System.Windows.Forms.CheckBox();
            this.textBoxTestResA = new System.Windows.Forms.TextBox();
            this.textBoxTestResZ = new System.Windows.Forms.TextBox();
            this.textBoxTestResY = new System.Windows.Forms.TextBox();
            this.textBoxTestResX = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.labelStatusObjectGlobal = new System.Windows.Forms.Label();
            this.labelStatusObject = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.textBoxTestResB = new System.Windows.Forms.TextBox();
            this.textBoxTestResC = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(914, 551);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(118, 17);
            this.label3.TabIndex = 5;
            this.label3.Text = "Min Feature Size:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBoxPort);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.textBoxIPAddress);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.textBoxDescription);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(12, 42);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(365, 324);
            this.groupBox1.TabIndex = 13;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Configuration";
            // 
            // textBoxPort
            // 
            this.textBoxPort.Location = new System.Drawing.Point(101, 120);
            this.textBoxPort.Name = "textBoxPort";
            this.textBoxPort.Size = new System.Drawing.Size(178, 22);
            this.textBoxPort.TabIndex = 21;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(16, 123);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(38, 17);
            this.label4.TabIndex = 20;
            this.label4.Text = "Port:";
            // 
            // textBoxIPAddress
            // 
            this.textBoxIPAddress.Location = new System.Drawing.Point(101, 92);
            this.textBoxIPAddress.Name = "textBoxIPAddress";
            this.textBoxIPAddress.Size = new System.Drawing.Size(178, 22);
            this.textBoxIPAddress.TabIndex = 19;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 95);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 17);
            this.label1.TabIndex = 18;
            this.label1.Text = "IP Address:";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(101, 64);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(178, 22);
            this.textBoxDescription.TabIndex = 17;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 17);
            this.label2.TabIndex = 16;
            this.label2.Text = "Description:";
            // 
            // labelStatusConnection
            // 
            this.labelStatusConnection.AutoSize = true;
            this.labelStatusConnection.Location = new System.Drawing.Point(129, 31);
            this.labelStatusConnection.Name = "labelStatusConnection";
            this.labelStatusConnection.Size = new System.Drawing.Size(28, 17);
            this.labelStatusConnection.TabIndex = 16;
            this.labelStatusConnection.Text = "n/a";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(23, 31);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(83, 17);
            this.label5.TabIndex = 16;
            this.label5.Text = "Connection:";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.textBoxTestResC);
            this.groupBox3.Controls.Add(this.textBoxTestResB);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.textBoxModelClass);
            this.groupBox3.Controls.Add(this.checkBoxOverrideCam);
            this.groupBox3.Controls.Add(this.textBoxTestResA);
            this.groupBox3.Controls.Add(this.textBoxTestResZ);
            this.groupBox3.Controls.Add(this.textBoxTestResY);
            this.groupBox3.Controls.Add(this.textBoxTestResX);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Location = new System.Drawing.Point(389, 51);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(365, 133);
            this.groupBox3.TabIndex = 20;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Test Configuration";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(246, 18);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(84, 17);
            this.label6.TabIndex = 24;
            this.label6.Text = "Model Class";
            // 
            // textBoxModelClass
            // 
            this.textBoxModelClass.Location = new System.Drawing.Point(285, 38);
            this.textBoxModelClass.Name = "textBoxModelClass";
            this.textBoxModelClass.Size = new System.Drawing.Size(45, 22);
            this.textBoxModelClass.TabIndex = 23;
            this.textBoxModelClass.Text = "0";
            // 
            // checkBoxOverrideCam
            // 
            this.checkBoxOverrideCam.AutoSize = true;
            this.checkBoxOverrideCam.Location = new System.Drawing.Point(28, 31);
            this.checkBoxOverrideCam.Name = "checkBoxOverrideCam";
            this.checkBoxOverrideCam.Size = new System.Drawing.Size(115, 21);
            this.checkBoxOverrideCam.TabIndex = 22;
            this.checkBoxOverrideCam.Text = "Override PLC";
            this.checkBoxOverrideCam.UseVisualStyleBackColor = true;
            // 
            // textBoxTestResA
            // 
            this.textBoxTestResA.Location = new System.Drawing.Point(210, 84);
            this.textBoxTestResA.Name = "textBoxTestResA";
            this.textBoxTestResA.Size = new System.Drawing.Size(45, 22);
            this.textBoxTestResA.TabIndex = 6;
            this.textBoxTestResA.Text = "0";
            // 
            // textBoxTestResZ
            // 
            this.textBoxTestResZ.Location = new System.Drawing.Point(133, 84);
            this.textBoxTestResZ.Name = "textBoxTestResZ";
            this.textBoxTestResZ.Size = new System.Drawing.Size(45, 22);
            this.textBoxTestResZ.TabIndex = 5;
            this.textBoxTestResZ.Text = "200";
            // 
            // textBoxTestResY
            // 
            this.textBoxTestResY.Location = new System.Drawing.Point(82, 84);
            this.textBoxTestResY.Name = "textBoxTestResY";
            this.textBoxTestResY.Size = new System.Drawing.Size(45, 22);
            this.textBoxTestResY.TabIndex = 4;
            this.textBoxTestResY.Text = "100";
            // 
            // textBoxTestResX
            // 
            this.textBoxTestResX.Location = new System.Drawing.Point(31, 84);
            this.textBoxTestResX.Name = "textBoxTestResX";
            this.textBoxTestResX.Size = new System.Drawing.Size(45, 22);
            this.textBoxTestResX.TabIndex = 3;
            this.textBoxTestResX.Text = "250";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(31, 64);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(139, 17);
            this.label14.TabIndex = 2;
            this.label14.Text = "Test Result in mm / °";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.labelStatusObjectGlobal);
            this.groupBox4.Controls.Add(this.labelStatusObject);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.labelStatusConnection);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Location = new System.Drawing.Point(389, 190);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(365, 133);
            this.groupBox4.TabIndex = 21;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Status";
            // 
            // labelStatusObjectGlobal
            // 
            this.labelStatusObjectGlobal.AutoSize = true;
            this.labelStatusObjectGlobal.Location = new System.Drawing.Point(129, 87);
            this.labelStatusObjectGlobal.Name = "labelStatusObjectGlobal";
            this.labelStatusObjectGlobal.Size = new System.Drawing.Size(28, 17);
            this.labelStatusObjectGlobal.TabIndex = 19;
            this.labelStatusObjectGlobal.Text = "n/a";
            // 
            // labelStatusObject
            // 
            this.labelStatusObject.AutoSize = true;
            this.labelStatusObject.Location = new System.Drawing.Point(129, 60);
            this.labelStatusObject.Name = "labelStatusObject";
            this.labelStatusObject.Size = new System.Drawing.Size(28, 17);
            this.labelStatusObject.TabIndex = 17;
            this.labelStatusObject.Text = "n/a";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(23, 60);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(54, 17);
            this.label7.TabIndex = 18;
            this.label7.Text = "Target:";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(599, 334);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(155, 32);
            this.button1.TabIndex = 22;
            this.button1.Text = "Update Parameter";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // textBoxTestResB
            // 
            this.textBoxTestResB.Location = new System.Drawing.Point(261, 84);
            this.textBoxTestResB.Name = "textBoxTestResB";
            this.textBoxTestResB.Size = new System.Drawing.Size(45, 22);
            this.textBoxTestResB.TabIndex = 25;
            this.textBoxTestResB.Text = "0";
            // 
            // textBoxTestResC
            // 
            this.textBoxTestResC.Location = new System.Drawing.Point(314, 84);
            this.textBoxTestResC.Name = "textBoxTestResC";
            this.textBoxTestResC.Size = new System.Drawing.Size(45, 22);
            this.textBoxTestResC.TabIndex = 26;
            this.textBoxTestResC.Text = "0";
            // 
            // FormBeckhoffTwinCat
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(766, 387);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label3);
            this.Name = "FormBeckhoffTwinCat";
            this.Text = "Interface to Beckhoff TwinCat";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMatroxCamera_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelStatusConnection;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.TextBox textBoxPort;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.TextBox textBoxIPAddress;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox3;
        public System.Windows.Forms.CheckBox checkBoxOverrideCam;
        public System.Windows.Forms.TextBox textBoxTestResA;
        public System.Windows.Forms.TextBox textBoxTestResZ;
        public System.Windows.Forms.TextBox textBoxTestResY;
        public System.Windows.Forms.TextBox textBoxTestResX;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.GroupBox groupBox4;
        public System.Windows.Forms.Label labelStatusObject;
        private System.Windows.Forms.Label label7;
        public System.Windows.Forms.Label labelStatusObjectGlobal;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label6;
        public System.Windows.Forms.TextBox textBoxModelClass;
        public System.Windows.Forms.TextBox textBoxTestResC;
        public System.Windows.Forms.TextBox textBoxTestResB;
    }
}
