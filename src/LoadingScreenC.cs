/*
 * Shows a full-screen loading overlay as a lazily created singleton, with a background picture,
 * rotating tip text and a LoadProgressBarC. getInstance builds the object under "Anchor". show,
 * setPrgress and hide may run before Unity calls Start, so they store the type, depth, bar text,
 * value and visibility in fields that Start reads when it builds the widgets, and they touch
 * widgets only once these exist. show arms a one-second minimum display and, for types other than
 * BEGIN_LOAD and CODE_UPDATE, a 13-second auto-hide; hide fades the text panel out once the
 * minimum has passed. changeScene moves the overlay between UI roots as startup stages end, and
 * dispose tears everything down.
 */
using System;
using UnityEngine;

public class LoadingScreenC : MonoBehaviour
{	

	/// <summary>
	/// Overlay types passed to show and changeScene. They choose the background, panel depth and
	/// caption, and whether the auto-hide is armed.
	/// </summary>
	public const int BEGIN_LOAD = 0, ENTER_LOAD = 1, CODE_UPDATE = 2, LOGIN = 3;
	/// <summary>
	/// MAXDELAY_TIME is the auto-hide timeout for other types, and MINDELAY_TIME the least time
	/// shown before a hide takes effect, in seconds.
	/// </summary>
	private const float MAXDELAY_TIME = 13, MINDELAY_TIME = 1;
	private int msgIndex;//arr index
	private static LoadingScreenC instance;

	private UILabel tipsLabel;
	private BoxCollider panelCollider;
	public static bool isChangeScene=false;
	public static Color bgColor = new Color(0,0,0,1);
	/// <summary>
	/// True from show until hide starts the fade. While it is set, show ignores repeat calls except
	/// BEGIN_LOAD.
	/// </summary>
	public static bool isShow;
	private UIPanel txtContain;
	private UIPanel effectContain;
	private UISprite transparentBg;//独立的背景层,方便调效果
	private LoadProgressBarC loadBar;
	/// <summary>
	/// Panel depth chosen by show: 0 for BEGIN_LOAD and 50 otherwise. Start uses it if show ran
	/// first.
	/// </summary>
	private int uiPanelDepth;
	private GameObject go;
	public int barValue;
	private bool isBarVisible;
	private int _type;
	/// <summary>
	/// canHide becomes true one second after show. hideRequested records a hide that arrived
	/// earlier, which canHideFunc then carries out.
	/// </summary>
	private bool canHide;
	private bool hideRequested;
	private SimpleBgC bgs;
	private SimpleBgC bgs2;
	private UITexture bgLoading;
	private bool hasBg;
	/// <summary>
	/// Login scene objects that changeScene destroys when leaving LOGIN.
	/// </summary>
	private static GameObject login_bgPanel;
	private static GameObject login_cam;
	private static GameObject login_model;
	private static GameObject login_Root;
	private GameObject mainUI;
	private Vector3 pos;
	/// <summary>
	/// Tip lines; onFrame shows one of them, picked at random.
	/// </summary>
	private System.String[] msgArr = new System.String[]{
		"诛魔殿副本产出悟性可用于提升技能",
		"参加百宝阁副本可获得丰厚的铜钱奖励",
		"宠物提升材料可在灵兽岛副本中获得",
		"参加葬剑崖副本可获得大量的强化石",
		"炎黄战道副本产出大量的洗练石",
		"斩仙台副本产出各种珍贵的宝石",
		"装备升阶所需的升阶石可以通过分解装备和幸运宝库获得",
		"每天的副本购买次数有限，不容错过",
		"提升VIP等级可增加副本购买次数",
		"武器强化到+8，+16和+24会有超炫特效",
		"幸运宝库可获得大量的装备和珍贵的炼晶石",
		"分解紫装和橙装可获得珍贵的升阶石和炼晶石",
		"可在奖励-商店中花费铜币购买药品、卷轴和装备等",
		"橙色装备是最强的装备",
		"强化装备可获得大量属性",
		"装备继承可将强化、洗练、幸运属性转移到新装备上",
		"幸运值可以提高出最大攻击的概率",
		"悟性可通过诛魔殿和竞技场获得",
		"坐骑进化可获得大量属性和超炫外形",
		"宠物融合可提升主宠的资质",
		"积极参加帮派活动可获得大量帮派贡献",
		"帮派贡献可用于学习帮派技能和购买帮派商店的物品",
		"每周一，三，五21:00的武术会，可与各路高手一较高下",
		"每周二，四，六21点的帮派决战，第一帮派的荣誉之战",
		"竞技场每天结算一次，根据排名可获得大量的悟性和铜钱奖励",
		"游戏比较卡的时候可在“性能设置”处对显示进行屏蔽",
		"完成每天的环式和试炼任务可获得大量经验",
		"挑战boss可获得大量的珍稀装备",
		"提升VIP等级可领取丰厚奖励和永久享受各种特权",
		"切换PK模式可攻击相应的玩家",
		"恶意杀人会增加杀戮值",
		"击杀其他玩家有几率爆出其身上装备和背包物品",
	};
	
	
	private System.String barStr = System.String.Empty;
	private int bgWidth = 1136;
	private int bgHeight = 640;
	private float currentAlpha = 1.0f;
	
	void Start ()
	{
		this.txtContain = NGUITools.AddChild<UIPanel>(gameObject);
		this.txtContain.name = "mcContain";
		this.txtContain.transform.localPosition = Vector3.zero;
		this.txtContain.transform.localScale = Vector3.one;
		this.txtContain.depth = uiPanelDepth;
		this.txtContain.renderQueue = UIPanel.RenderQueue.StartAt;
		// The text panel draws from render queue 3500, above Unity's default transparent queue of
		// 3000, so it renders over scene objects that use the default queues.
		this.txtContain.startingRenderQueue = 3500;
		
		this.tipsLabel = UICreateC.createLabel(this.txtContain.gameObject,System.String.Empty,0,-Screen.height / 2 ,100,30);
		this.tipsLabel.pivot = UIWidget.Pivot.Center;
		this.tipsLabel.alignment = NGUIText.Alignment.Center;
		this.tipsLabel.effectStyle = UILabel.Effect.None;
		this.tipsLabel.color = new Color32(64,254,82,255);
		this.tipsLabel.depth = 2;
		this.tipsLabel.fontSize = 20;
		this.tipsLabel.name = "tipsLabel";
        this.tipsLabel.bitmapFont = MyUISettingsC.assetFont;
		// bgs2 gets loading3 only for ENTER_LOAD and starts hidden; randomBgPic decides whether it
		// shows.
		this.bgs2 = UICreateC.createSimpleBgC(this.txtContain.gameObject,System.String.Empty,0,0,Screen.width,Screen.height);
		this.bgs2.loadOverFun = loadBgComplete; 
		this.bgs2.depth = 0;
		bgs2.transform.localPosition = Vector3.zero;
		if(this._type == ENTER_LOAD) this.bgs2.Url = "loading/loading3.jpg";
		this.bgs2.gameObject.SetActive(false);
		this.bgs = UICreateC.createSimpleBgC(this.txtContain.gameObject,System.String.Empty,0,0,Screen.width,Screen.height);
		this.bgs.loadOverFun = loadBgComplete;
		this.bgs.depth = 0;
		bgs.transform.localPosition = Vector3.zero;
		// bgs shows loading1 for BEGIN_LOAD and CODE_UPDATE and loading2 otherwise. For
		// ENTER_LOAD, randomBgPic decides whether it shows.
		if(this._type == BEGIN_LOAD){
			 this.bgs.Url = "loading/loading1.jpg";
		}else if(this._type == CODE_UPDATE){
			this.bgs.Url = "loading/loading1.jpg";
		}else{			 
			this.bgs.Url = "loading/loading2.jpg";
		}
		if(this._type != ENTER_LOAD)  this.bgs.gameObject.SetActive(true);
		randomBgPic();
		
		this.effectContain = NGUITools.AddChild<UIPanel>(gameObject);
		this.effectContain.name = "effectContain";
		this.effectContain.transform.localPosition = Vector3.zero;
		this.effectContain.transform.localScale = Vector3.one;
		this.effectContain.depth = uiPanelDepth+1;
		
		// The black backdrop needs the shared atlas, so it is created only when that atlas is
		// loaded. It overshoots the screen by 5 units on each side.
		if(MyUISettingsC.atlas != null ) { 
			this.transparentBg = UICreateC.createUISprite(this.txtContain.gameObject,"black_bg",480,-320);
			this.transparentBg.name= "transparentBg";
			this.transparentBg.atlas = MyUISettingsC.atlas;
			this.transparentBg.type = UISprite.Type.Sliced;
			this.transparentBg.spriteName = "black_bg";
			this.transparentBg.pivot = UIWidget.Pivot.TopLeft;
			this.transparentBg.color = bgColor;
			this.transparentBg.depth = 0;
			this.transparentBg.SetDimensions(Screen.width + 10, Screen.height + 10);
			this.transparentBg.transform.localPosition = new Vector3(-(5 + Screen.width / 2), 5 + Screen.height / 2, 0);
		}
		// For example, on 1920×1080: s = 1.6875, barY = -540 + 67.5 = -472.5, and the bar's left x
		// is -854*1.6875/2, truncated to -720.
		float s = MainWinUtilC.calWinScale(1136,640, true, Screen.width, Screen.height);
		float barY = -Screen.height/2 + 40*s;
		// Bar is centred horizontally: half of its 854 width, at the bar's own scale (never below 1),
		// to the left.
		loadBar = UICreateC.create<LoadProgressBarC>(this.txtContain.gameObject, (int)(-854*Math.Max(s,1)/2),barY,-80);
		loadBar.name = "loadBar";
		loadBar.setDepth(uiPanelDepth+3);
		loadBar.setText(barStr);
		loadBar.setValue(barValue);
		loadBar.gameObject.SetActive(isBarVisible);
		// A collider the size of the screen on the overlay root, so NGUI raycasts find it anywhere
		// on the screen.
		this.panelCollider = NGUITools.AddWidgetCollider(gameObject);
		this.panelCollider.center = Vector3.zero;
		this.panelCollider.size = new Vector3(Screen.width,Screen.height,0);
		
		// The backgrounds keep the 1136 design width scaled by s but take the full screen height;
		// for example, 1917 wide on 1920×1080.
		this.bgWidth = (int)(1136 * s);
		this.bgHeight = (int)(640 * s);
		this.bgs.setSize(this.bgWidth,Screen.height);
		this.bgs2.setSize(this.bgWidth,Screen.height);
		this.tipsLabel.transform.localPosition = new Vector3(0,barY + 25*s,-80);
		// Clamped only after the layout above, so the tip label never shrinks below its design
		// size while positions still use the unclamped s.
		if(s < 1) s = 1;
        tipsLabel.transform.localScale = Vector3.one * s;
		this.onFrame();
	}
	
	
	private void onFrame(){
		// Random.Range with ints excludes the upper bound, so the index always stays within
		// msgArr.
		this.msgIndex = UnityEngine.Random.Range(0,this.msgArr.Length);
		if(this.tipsLabel != null) {
			this.tipsLabel.text = this.msgArr[this.msgIndex];
		}
	}
	
	private void randomBgPic(){
		if(this.bgs2 == null || this.bgs == null) return;
		if(this._type != ENTER_LOAD) return;
		// Draws 0–9: 6 to 9 (4 in 10) show bgs, and 0 to 5 (6 in 10) show bgs2.
		int suijishu = UnityEngine.Random.Range(0,10);
		
		if( suijishu > 5 ){
			this.bgs2.gameObject.SetActive(false);
			this.bgs.gameObject.SetActive(true);
		}else{
			this.bgs2.gameObject.SetActive(true);
			this.bgs.gameObject.SetActive(false);
		}
	}
	private void loadBgComplete(string path){
	}
	/// <summary>
	/// Requires a GameObject named "Anchor" in the scene. The new overlay takes its layer and
	/// parent and sits at local z -200.
	/// </summary>
	public static LoadingScreenC getInstance(){
		if(instance == null){
			GameObject go = new GameObject();
			instance = go.AddComponent<LoadingScreenC>();
			go.name="LoadingScreenC";
			instance.go = go;
			instance.go.transform.localScale = Vector3.one;
			GameObject anchor = GameObject.Find("Anchor");
			instance.go.layer = anchor.layer;
			instance.go.transform.parent = anchor.transform;
			go.transform.localPosition = new Vector3(0,0,-200);
		}
		return instance;
	}
	/// <summary>
	/// Values above 100 are clamped. Everything is stored so that Start can apply it when the bar
	/// is created later.
	/// </summary>
	public void setPrgress(System.String str, int value) {
		this.isBarVisible = true;
		this.barStr = str;
		if(value > 100) value = 100;
		this.barValue = value;
		if(this.loadBar != null) {
			this.loadBar.gameObject.SetActive(true);
			this.loadBar.setText(str);
			this.loadBar.setValue(value);
		}
	}
	public void show(int type = ENTER_LOAD, int pro = 100){
		
		// A repeat show while the overlay is visible is ignored, except BEGIN_LOAD, which always
		// resets the overlay.
		if(isShow && type != BEGIN_LOAD){
			return;
		}
		this.CancelInvoke("onFrame");
		// Restarts the tip rotation: a new tip now and another every 3 seconds.
		InvokeRepeating("onFrame",3,3);
		this.onFrame();		
		if(type == ENTER_LOAD) randomBgPic();
		else if(type == BEGIN_LOAD || type == CODE_UPDATE) {
			if(this.bgs2 != null) this.bgs2.gameObject.SetActive(false);
			if(this.bgs != null) this.bgs.gameObject.SetActive(true);
		}else  {
			if(this.bgs2 != null) this.bgs2.gameObject.SetActive(false);
			if(this.bgs != null) this.bgs.gameObject.SetActive(false);
		}
		this.SetIsHideMainUI(true);
		this.gameObject.SetActive(true);
		LoadingScreenC.isShow = true;
		this.currentAlpha = 1;
		this._type = type;
		float scale;
		// The root is scaled by 1/scale. Screens at least 1.5 times as wide as tall use
		// height/640, and narrower ones use width/960. For example, 1920×1080 gives scale 1.6875
		// and a root scale of about 0.593.
		if((double)Screen.width/Screen.height >=1.5){
			scale = Screen.height/640f;
		}else{
			scale = Screen.width/960f;
		}	
		if(type == BEGIN_LOAD) {
			this.uiPanelDepth = 0;
			this.setPrgress("正在检查更新.....",pro);
		}
		else {
			this.uiPanelDepth = 50;
			this.setPrgress("加载中.....",pro);
		}
		instance.go.transform.localScale = new Vector3(1/scale,1/scale,1/scale);
		if(this.txtContain != null) {
			this.txtContain.alpha = this.currentAlpha;
			this.txtContain.depth = this.uiPanelDepth;
			this.effectContain.depth = this.uiPanelDepth+1;
			if(this.loadBar != null) {
				this.loadBar.setDepth(this.uiPanelDepth + 3);
			}
		}
		// Resets the hide handshake, so hide calls made before canHideFunc fires after
		// MINDELAY_TIME are only recorded. The auto-hide runs after MAXDELAY_TIME, except for
		// BEGIN_LOAD and CODE_UPDATE, which stay until hide is called.
		this.canHide = false;
		this.hideRequested = false;
		this.CancelInvoke("canHideFunc");
		this.CancelInvoke("hide");
		if(type != BEGIN_LOAD && type != CODE_UPDATE) this.Invoke("hide",LoadingScreenC.MAXDELAY_TIME);
		this.Invoke("canHideFunc",LoadingScreenC.MINDELAY_TIME);
	}
	/// <summary>
	/// Called as each startup stage ends and keyed on oldType only. Leaving CODE_UPDATE re-shows
	/// the overlay as BEGIN_LOAD under the AutoUpdate camera. Leaving BEGIN_LOAD hides it under the
	/// 2D UI root. Leaving LOGIN shows ENTER_LOAD at 0 percent. Each branch removes that stage's
	/// objects, looking them up under both name casings where two are listed.
	/// </summary>
	public void changeScene(int oldType, int newType){
		if(oldType == CODE_UPDATE){
			GameObject anchor = GameObject.Find("AutoUpdate/Camera/Anchor");
			if(anchor != null && instance!=null){
				instance.go.layer = anchor.layer;
				instance.go.transform.parent = anchor.transform;
				instance.go.transform.localScale = Vector3.one;
				instance.go.transform.localPosition = new Vector3(0,0,-200);
			}
			getInstance().show(BEGIN_LOAD, 100);
			GameObject codeUpdate = GameObject.Find("codeUpdate");		
			GameObject codeUpdate2 = GameObject.Find("CodeUpdate");
			if(codeUpdate != null) GameObject.Destroy(codeUpdate);
			if(codeUpdate2 != null) GameObject.Destroy(codeUpdate2);
		}
		
		if(oldType == BEGIN_LOAD){
			GameObject anchor = GameObject.Find("UI Root (2D)/Camera/Anchor");
			if(anchor != null && instance!=null){
				instance.go.layer = anchor.layer;
				instance.go.transform.parent = anchor.transform;
				instance.go.transform.localScale = Vector3.one;
				instance.go.transform.localPosition = new Vector3(0,0,-200);
			}
			getInstance().hide();
			GameObject autoUpdate = GameObject.Find("autoUpdate");	
			GameObject autoUpdate2 = GameObject.Find("AutoUpdate");	
			if(autoUpdate != null ) GameObject.Destroy(autoUpdate);
			if(autoUpdate2 != null ) GameObject.Destroy(autoUpdate2);
		}
		if(oldType == LOGIN){
			GameObject anchor = GameObject.Find("UI Root (2D)/Camera/Anchor");
			if(anchor != null && instance!=null){
				instance.go.layer = anchor.layer;
				instance.go.transform.parent = anchor.transform;
				instance.go.transform.localScale = Vector3.one;
				instance.go.transform.localPosition = new Vector3(0,0,-200);
			}
			getInstance().show(ENTER_LOAD,0);
			if(login_bgPanel!=null) GameObject.Destroy(login_bgPanel);
			if(login_cam!=null) GameObject.Destroy(login_cam);
			if(login_model!=null) GameObject.Destroy(login_model);
			if(login_Root!=null) GameObject.Destroy(login_Root);
		}
		
	}
	/// <summary>
	/// Runs once, MINDELAY_TIME after show, and carries out any hide requested before then.
	/// </summary>
	private void canHideFunc(){
		this.CancelInvoke("canHideFunc");
		this.canHide = true;
		if(this.hideRequested) this.hide();
	}
	
	
	/// <summary>
	/// Always restores the main UI and records the request, but fades only when the minimum time
	/// has passed and the overlay is shown. Because isShow is cleared first, a show during the fade
	/// goes through.
	/// </summary>
	public void hide(){
		this.SetIsHideMainUI(false);
		this.hideRequested = true;
		this.isBarVisible = false;
		if(!this.canHide || !LoadingScreenC.isShow) return;
		LoadingScreenC.isShow = false;
		this.CancelInvoke("hide");
		this.CancelInvoke("downAlpla");
		this.InvokeRepeating("downAlpla",0.1f,0.1f);
	}
	/// <summary>
	/// Each 0.1 s tick lowers alpha by 0.2, so a fade from 1 takes about half a second before the
	/// object is deactivated.
	/// </summary>
	private void downAlpla(){
		this.currentAlpha -= 0.2f;
		if(this.currentAlpha <= 0){
			this.gameObject.SetActive(false);
			this.currentAlpha = 0;
			this.CancelInvoke("downAlpla");
		}
		this.txtContain.alpha = this.currentAlpha;
	}
	
	
	/// <summary>
	/// Hides the object named "mainUI" by moving it to x 1500 rather than deactivating it. Its
	/// original position is cached when it is first found and restored on unhide. Until it is
	/// found, each call looks for it again.
	/// </summary>
	private void SetIsHideMainUI(bool isHide){
		if(this.mainUI == null){
			this.mainUI = GameObject.Find("mainUI");
			if(this.mainUI != null){
				this.pos = this.mainUI.transform.localPosition;
			}	
		}
		if(this.mainUI != null){
			if(isHide){
				this.mainUI.transform.localPosition = new Vector3(1500,0,0);
			}else{
				this.mainUI.transform.localPosition = this.pos;
			}	
		}
	}
	
	/// <summary>
	/// Stops every timer and disposes the bar, which also clears the shared atlas. It then unloads
	/// the backgrounds and clears instance, so the next getInstance builds a new overlay.
	/// </summary>
	public void dispose(){
		this.hide();
		LoadingScreenC.isShow = false;
		this.CancelInvoke("hide");
		this.CancelInvoke("downAlpla");
		this.CancelInvoke("onFrame");
		if(this.loadBar != null) {
			this.loadBar.dispose();
			this.loadBar = null;
		}
		if(this.transparentBg != null) {
			GameObject.Destroy(this.transparentBg);
			this.transparentBg = null;
		}
		if(this.loadBar != null) {
			GameObject.Destroy(this.loadBar);
			this.loadBar = null;
		}
		if(this.bgs != null) {
			this.bgs.Unload();
			GameObject.Destroy(this.bgs);
			this.bgs = null;
		}
		if(this.bgs2 != null) this.bgs2.Unload();
		if(this.bgLoading != null) {
			GameObject.Destroy(this.bgLoading);
			this.bgLoading = null;
		}
		instance = null;
		GameObject.Destroy(this.gameObject);
		
	}
}
