using System.Drawing;
using System.Windows.Forms;

namespace com.mivenia.family.controls.person;

partial class PersonSelectControl
{
    private System.ComponentModel.IContainer components;

    #region Generated Code

    private void InitLayout()
    {
        BtnPersonFromList = new Button();
        TxtName = new TextBox();
        SuspendLayout();
        //
        // BtnPersonFromList
        //
        BtnPersonFromList.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        BtnPersonFromList.Enabled = false;
        BtnPersonFromList.FlatAppearance.BorderColor = SystemColors.ActiveBorder;
        BtnPersonFromList.FlatStyle = FlatStyle.Flat;
        BtnPersonFromList.Image = com.mivenia.family.Properties.Resources.Family_16;
        BtnPersonFromList.Location = new Point(282, 3);
        BtnPersonFromList.Name = HString.Get("DlgPersMerge.Params.BtnPersonFromList.Name");
        BtnPersonFromList.Size = new Size(20, 20);
        BtnPersonFromList.TabIndex = 124;
        BtnPersonFromList.TabStop = false;
        BtnPersonFromList.UseVisualStyleBackColor = true;
        BtnPersonFromList.Click += BtnPersonUseFromList_Click;
        //
        // TxtName
        //
        TxtName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        TxtName.Location = new Point(3, 3);
        TxtName.Name = HString.Get("DlgPersMerge.Params.TxtName.Name");
        TxtName.Size = new Size(273, 20);
        TxtName.TabIndex = 123;
        //
        // PersonSelectControl
        //
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(BtnPersonFromList);
        Controls.Add(TxtName);
        Name = HString.Get("DlgPersMerge.Params.Name");
        Size = new Size(305, 28);
        ResumeLayout(false);
        PerformLayout();
    }

    private Button BtnPersonFromList;
    private TextBox TxtName;

    #endregion Generated Code
}
