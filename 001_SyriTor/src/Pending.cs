// TEMPORARY compile shapes for classes that open issues are writing; each is removed when its real class lands.
using System; using System.Collections.Generic; using System.Data; using System.Drawing; using System.Windows.Forms;
namespace SyriTor {
  public class FrmProgress : Form { public ProgressBar progressBar1 = new ProgressBar(); public System.ComponentModel.BackgroundWorker backgroundWorker1 = new System.ComponentModel.BackgroundWorker(); }
  public class SavePackageProgressForm : Form { public SavePackageProgressForm(string p, List<SyriTor.PackageCore.ScheduleItem> l, DataSet d){} public Label hintLabel = new Label(); }
  public static class MyUdpServer { public static bool IsStartTCPServer; public static void UdpServer(int a,string b){} public static void UdpBroadCastClient(string a,int b,int c){} public static void UdpBroadCasetADPE(string a,int b,int c){} public static void SendControlData(List<string> a,string b,int c){} }
  public class ScrollBackForm : Form { public static ScrollBackForm Instance(Point a,double b,Color c,Point d,int e,int f){return null;} }
  public class logoDateTimerForm : Form { public Label dateLabel, timeLabel; public PictureBox pictureBox1; public bool isDateVisable, isTimeVisable; public static logoDateTimerForm instance(string a,int b,int c,int d,int e,bool f,bool g){return null;} public void SetDateTimeStyle(string a,string b){} }
  public class MediaPlayer { public void Open(string s){} public double AudioLength; public void Close(){} }
  public class DriveDetector { public class DriveDetectorEventArgs : EventArgs { public string Drive; } public delegate void DriveDetectorEventHandler(object s, DriveDetectorEventArgs e); public event DriveDetectorEventHandler DeviceArrived, DeviceRemoved; }
  public class OptionForm : Form {}
  public class AboutForm : Form {}
  public class QueueImage : Form { public static void Add(){} }
  public class Template_Select : Form {}
  public class PublishResolutionSelectForm : Form { public string Resolution; }
  public class PlayListItemEditForm : Form { public PlayListItemEditForm(DataTable a, DataRow b, object c, string d, MainForm e){} }
  public static class StaticTextProperty { public static bool TextBold, TextTilt, TextUnderline; public static string TextAligent; }
  public enum areaType {BGD, VID, IMG1, IMG2, IMG3, IMG4}
  public enum ReType {video, jpg, flash}
}
namespace AxWMPLib { public class AxWindowsMediaPlayer : Control, System.ComponentModel.ISupportInitialize { public object OcxState; public string uiMode, URL; public bool fullScreen, stretchToFit; public Ctl Ctlcontrols; public class Ctl { public void play(){} public void stop(){} } public void BeginInit(){} public void EndInit(){} } }
