/*
 * Runs one DragonBones-animated unit that attacks in melee and periodically throws a projectile
 * onto a map cell. Start adds the unit to its side's list in the shared game data, schedules
 * repeated target searches and subscribes to armature frame events. Update then runs a fixed
 * sequence each frame: target refresh, idle walking, decay, animation selection, speed and
 * sorting, movement, attack, and the health-threshold stages. Other methods request a clip by
 * writing Data.当前动画, and 动画切换 starts it when it differs from 播放动画. Frame events from the clips set
 * the walk step, launch the projectile, return the unit to stand, and destroy it at the end of
 * death.
 */
using DragonBones;
using System.Collections.Generic;
using UnityEngine;

public class AI_单位行为_园丁僵尸 : MonoBehaviour {

	public Data_主属性_单位 Data;

	public float								攻击力					= 100;
	public float								射程					= 1;
	public string								武器类型				= "近战";
	public string								伤害类型				= "啃咬";

	/// <summary>
	/// 技能冷却 accumulates game-scaled seconds up to 技能冷却上限, and reaching the limit triggers a throw
	/// attempt in 攻击.
	/// </summary>
	public float								技能冷却				= 0;
	public float								技能冷却上限			= 15;

	/// <summary>
	/// Holds the cell position chosen for the throw, which 自定义事件 passes on to the projectile.
	/// </summary>
	public Vector2								目标点;
	public float								移动速度				= 1.75f;
	/// <summary>
	/// Set only by the walk frame events (0, 0.2 or 1), so each step's distance follows the walk
	/// cycle.
	/// </summary>
	public float								移动速率				= 0;
	public bool									移动中					= false;

	public bool									闲置移动				= true;

	/// <summary>
	/// Records the clip family last started; setting it to "" makes 动画切换 restart the clip even if
	/// the name is unchanged.
	/// </summary>
	public string								播放动画				= "";
	public GameObject							掉落物;
	public GameObject							子弹;
	public List<AudioClip>						投掷音效				= new List<AudioClip>();
	public List<AudioClip>						攻击音效				= new List<AudioClip>();
	public List<AudioClip>						断肢音效				= new List<AudioClip>();
	public List<AudioClip>						倒地音效				= new List<AudioClip>();
	public List<Sprite>							飞物_胳膊				= new List<Sprite>();
	public List<Sprite>							飞物_头部				= new List<Sprite>();


	void Start () {
		// 启动时注册
		Data_主属性_游戏主属性 DT = Find.DT游戏主属性();
		// The first search is delayed by the shared 搜索数, which each new unit advances by
		// deltaTime. For example, with 搜索间隔 0.5 and frames of 0.02, units get offsets 0, 0.02,
		// 0.04 and so on, wrapping to 0 once past 0.5.
		InvokeRepeating ("搜索目标", DT.搜索数, DT.搜索间隔);
		DT.搜索数 += Time.deltaTime;
		if (DT.搜索数 > DT.搜索间隔) {
			DT.搜索数 = 0;
		}
		if (Data.阵营 == 1){
			// 序号 is the list size at registration and serves as the final tie-break in 动画深度.
			Data.序号 = DT.单位集1.Count;
			DT.单位集1.Add(gameObject);
		}
		if (Data.阵营 == 2){
			Data.序号 = DT.单位集2.Count;
			DT.单位集2.Add(gameObject);
		}		
		Data.Arm.AddDBEventListener(EventObject.FRAME_EVENT, 自定义事件);
	}
	
	void Update () {
		重定义目标();
		闲置移动切换();
		尸体损耗();

		动画切换();
		动画速度();
		动画深度();

		移动();
		攻击();

		临界点();
	}

	void 闲置移动切换(){
		// Walking starts only with no target, movement allowed, health above the threshold, and no
		// throw in progress.
		if (闲置移动 == true && Data.无法移动 == false && Data.生命值 > Data.生命值临界点 && Data.当前动画 != "splle" && Data.目标 == false && Data.当前动画 != "walk") {
			播放动画 = "";
			Data.当前动画 = "walk";
		}
	}
	
	void 重定义目标(){
		// Searches again at once when the current target has died, instead of waiting for the next
		// scheduled search.
		if(Data.目标 && Data.目标.GetComponent<Data_主属性_单位>().生命值 <= 0){
			搜索目标();
		}
	}
	
	void 尸体损耗(){
		if(Data.生命值 <= Data.生命值临界点){
			// Below the threshold, health drains 20 per game-second until it reaches 0, which 临界点
			// then turns into death.
			Data.生命值 -= (20) * Time.deltaTime * Find.DT游戏主属性().GameSpeed;
		}
	}

	void 动画切换(){
		if(Data.当前动画 != 播放动画){
			播放动画 = Data.当前动画;
			int 动画范围 = 0;
			
			if(播放动画 == "stand" ){
				动画范围 = 1;
			}

			if(播放动画== "walk" ){
				动画范围 =2;
			}

			if(播放动画== "attack" ){
				动画范围 =1;
			}

			if(播放动画== "splle" ){
				动画范围 =1;
			}

			if(播放动画 == "death"){
				动画范围 = 1; 
			}
			
			// Random.Range with integer bounds excludes the upper bound, so walk picks variant 0
			// or 1 and every other clip uses 0. The clip name becomes, for example, "walk1", or
			// "walk_t1" when 手持物品 is set.
			动画范围 = Random.Range(0,动画范围);
			if(Data.手持物品){
				Data.Arm.animation.FadeIn (播放动画 + "_t" + 动画范围,-1,-1,0,null,AnimationFadeOutMode.SameLayerAndGroup);
			}
			else{
				Data.Arm.animation.FadeIn (播放动画 + 动画范围,-1,-1,0,null,AnimationFadeOutMode.SameLayerAndGroup);
			}

		}
	}

	
	void 动画速度(){
		if(播放动画 == "stand" ){
			// The random factor is re-rolled every frame, so the playback speed jitters
			// continuously.
			Data.Arm.animation.timeScale = Random.Range(0.7f,1.3f) * Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
		}
		if(播放动画 == "walk" ){
			Data.Arm.animation.timeScale = Random.Range(0.9f,1.1f) * Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
		}
		if(播放动画 == "splle" ){
			Data.Arm.animation.timeScale = Random.Range(0.9f,1.1f) * Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
		}
		if(播放动画 == "attack" ){
			Data.Arm.animation.timeScale = Random.Range(0.7f,1.3f) * Data.全局速度  * Data.攻击速度 * Find.DT游戏主属性().GameSpeed;
		}
		if(播放动画 == "death" ){
			Data.Arm.animation.timeScale = Random.Range(0.7f,1.3f) * Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
		}
	}
	
	
	void 动画深度(){
		// Lower y draws in front. For example, y 2, x 3.7 and 序号 4 give -100 + 3*5 + 4 = -81.
		Data.Arm.sortingOrder = -(int)(transform.position.y  * 50) + (int)(transform.position.x ) * 5 + Data.序号;
	}
	
	
	void 搜索目标 () {
		if (Find.DT游戏主属性().GameSpeed > 0) {
			// Drops a target that has died or moved out of range before the scan.
			if (Data.目标 && 判断目标 (Data.目标.GetComponent<Data_主属性_单位> ())==false) {
				Data.目标 = null;
			}
			
			List<GameObject> 单位集 = new List<GameObject> ();
			
			if (Data.阵营 == 1) {
				单位集 = Find.DT游戏主属性 ().单位集2;
			}
			if (Data.阵营 == 2) {
				单位集 = Find.DT游戏主属性 ().单位集1;
			}
			
			// Destroyed entries fail the Unity null check. Because Data.目标 is updated inside the
			// loop, each candidate competes with the best found so far, so the closest valid unit
			// ends up as the target.
			for (int i=0; i<单位集.Count; i++) {
				if (单位集[i]) {
					Data_主属性_单位 getdata = 单位集[i].GetComponent<Data_主属性_单位> ();
					if (判断目标 (getdata) == true &&  距离比较(getdata) == true) {
						Data.目标 = 单位集[i];
					}
				}
			}
		}
	}

	void 临界点(){
		
		// The first stage fires midway between the threshold and maximum health. For example, 上限
		// 200 and 临界点 50 give 125.
		if(Data.生命值 < ( Data.生命值上限 - Data.生命值临界点) * 0.5f + Data.生命值临界点 && Data.临界点 < 1){
			// Data.临界点 climbs 0 to 1 to 2 so that each stage runs only once. A large hit can run
			// both stages in the same frame.
			Data.临界点 = 1;
			Data.Arm.armature.GetSlot("右胳膊").displayIndex = 1;
			Slot 右小胳膊 = Data.Arm.armature.GetSlot("右小胳膊");
			右小胳膊.displayIndex = -1;
			右小胳膊.displayController = "none";
			Slot 右手 = Data.Arm.armature.GetSlot("右手");
			右手.displayIndex = -1;
			右手.displayController = "none";

			if (断肢音效.Count > 0) {
				AudioPlay.Play (断肢音效 [Random.Range ( 0, 断肢音效.Count)]);
			}
			if (飞物_胳膊.Count > 0) {
				GameObject F = Instantiate (掉落物, transform.position, Quaternion.identity);
				XG_效果_飞物 data = F.GetComponent<XG_效果_飞物> ();
				data.掉落物.GetComponent<SpriteRenderer> ().sprite = 飞物_胳膊[Random.Range (0 , 飞物_胳膊.Count)]; 
				// The arm starts 2*尺寸 above the unit and falls to the unit's own y (落点Y).
				F.transform.position = new Vector2 (transform.position.x, transform.position.y + 2 * Data.尺寸);
				data.落点Y = transform.position.y;
				data.X速度 = Random.Range (-6f, 6f); 
				data.Y速度 = Random.Range (0f, 2f); 	
				data.掉落物.localScale = new Vector2 (Data.尺寸 * Data.方向 * 0.5f, Data.尺寸 * 0.5f);
				data.影子.localScale = new Vector2 (Data.尺寸 * 6, Data.尺寸 * 3); 
			}
		}

		if(Data.生命值 <= Data.生命值临界点 && Data.临界点 <2){
			Data.临界点 = 2;
			Slot 头部 = Data.Arm.armature.GetSlot("头部");
			头部.displayIndex = -1;
			头部.displayController = "none";
			Slot 嘴 = Data.Arm.armature.GetSlot("嘴");
			嘴.displayIndex = -1;
			嘴.displayController = "none";
		
			if (断肢音效.Count > 0) {
				AudioPlay.Play (断肢音效 [Random.Range ( 0, 断肢音效.Count)]);
			}
			if (飞物_头部.Count > 0) {
				GameObject F = Instantiate (掉落物, transform.position, Quaternion.identity);
				XG_效果_飞物 data = F.GetComponent<XG_效果_飞物> ();
				data.掉落物.GetComponent<SpriteRenderer> ().sprite = 飞物_头部 [Random.Range (0, 飞物_头部.Count)];
				F.transform.position = new Vector2 (transform.position.x, transform.position.y + 4.4f * Data.尺寸);
				data.落点Y = transform.position.y;
				data.X速度 = Random.Range (-6f, 6f); 
				data.Y速度 = Random.Range (4f, 8f); 
				data.掉落物.localScale = new Vector2 (Data.尺寸 * Data.方向 * 0.5f, Data.尺寸 * 0.5f);
				data.影子.localScale = new Vector2 (Data.尺寸 * 12, Data.尺寸 * 4); 
			}
		}
		
		
		// The DEATH frame event of this clip destroys the object.
		if(Data.生命值 <= 0 && Data.当前动画 != "death"){
			播放动画 = "";
			Data.当前动画 = "death";
		}
	}
	

	void 攻击 () {
		if (技能冷却 < 技能冷却上限) {
			技能冷却 += Time.deltaTime * Find.DT游戏主属性().GameSpeed;
		}
		// When no free cell lies within one unit of y, the timer is still reset, so the next try
		// waits a full cooldown. A headless, disarmed or dead unit does not throw.
		if (技能冷却 >= 技能冷却上限 && Data.生命值 > Data.生命值临界点 && !Data.无法攻击) {
			技能冷却 = 0;

			List<GameObject> 格子集 = Find.DT游戏主属性().地图格子集;
			for( int i =0;i<格子集.Count;i++){

				// Takes the first listed cell within one unit of y that no unit occupies, not the
				// nearest one.
				if( 目标判断_地图格子(格子集[i]) == true && 查找占格目标_占格单位(格子集[i].transform) == false){
					目标点 = 格子集[i].transform.position;
					Data.当前动画 = "splle";
					技能冷却 = 0;
					break;
				}
			}
		}

		if (Data.目标 && Data.生命值 > Data.生命值临界点 && Data.当前动画 != "splle") {
			if(Data.无法攻击){
				if(Data.当前动画 != "stand"){
					播放动画 = "";
					Data.当前动画 = "stand";
				}
			}
			else{
				if(Data.当前动画 != "attack"){
					播放动画 = "";
					Data.当前动画 = "attack";
				}
				// Damage is scaled by deltaTime, so it is applied continuously per second while
				// the unit is attacking.
				Send传递参数.伤害响应 (Data.目标, 攻击力 * Data.攻击力倍数 * Data.攻击速度 * Data.全局速度 * Time.deltaTime * Find.DT游戏主属性().GameSpeed , 武器类型 ,伤害类型 , false , gameObject);
			}
		}
	}

	
	void 移动 () {
		
		// A walking unit that becomes immobilized switches to stand.
		if ( 播放动画 == "walk" && Data.无法移动) {
			Data.当前动画 = "stand"; 
		}
		if (播放动画 == "walk") {
			// Data.方向 signs the step, so its sign sets the walking direction.
			transform.Translate (new Vector2 ( 移动速率 , 0) * Data.方向 * 移动速度 * Data.移动速度 * Data.全局速度 * Time.deltaTime * Find.DT游戏主属性().GameSpeed);
		}
	}
	
	void 自定义事件(string type, EventObject eventObject)
	{
		switch (eventObject.name){
		case "WALK_0":
			移动速率 = 0;
			break;
		case "WALK_1":
			移动速率 = 0.2f;
			break;
		case "WALK_2":
			移动速率 = 1;
			break;
		case "WALK_END":
			移动中 = false;
			break;
		case "SPLLE":
			if (投掷音效.Count > 0) {
				AudioPlay.Play (投掷音效 [Random.Range (0, 投掷音效.Count)]);
			}
			// Picks the cell again at release time, because occupancy may have changed since 攻击.
			// If no cell qualifies, the earlier 目标点 is kept.
			GameObject[] 格子组 = GameObject.FindGameObjectsWithTag("地图格子");
			for( int i =0; i < 格子组.Length; i ++){
				if( 目标判断_地图格子(格子组[i]) == true && 查找占格目标_占格单位(格子组[i].transform) == false){
					目标点 = 格子组[i].transform.position;
					break;
				}
			}
			GameObject 子弹物体 = Instantiate(子弹, new Vector2(transform.position.x + 0.2f * Data.尺寸  * Data.方向 , transform.position.y ), Quaternion.identity);
			Data_主属性_子弹 data = 子弹物体.GetComponent<Data_主属性_子弹>();
			BAI_子弹行为_园丁僵尸子弹 dataAI = 子弹物体.GetComponent<BAI_子弹行为_园丁僵尸子弹>();
			data.高度 = Data.高度 + 3.5f * Data.尺寸;
			// Horizontal speed grows with distance. A cell 4 units away gives a speed of 3, signed
			// by 方向.
			data.移动速度 = Mathf.Abs(transform.position.x - 目标点.x) * 0.75f * Data.方向;
			dataAI.目标点 = 目标点;
			break;
		case "SPLLE_END":
			Data.当前动画 = "stand"; 
			break;
		case "ATTACK":
			if(Data.目标 && Data.生命值 > Data.生命值临界点 && 攻击音效.Count > 0){
				AudioPlay.Play(攻击音效[Random.Range(0 , 攻击音效.Count)]);
			}
			break;
		case "DEATH":
			Destroy(this.gameObject);
			break;
		case "DEATH_DD":
			if (倒地音效.Count > 0) {
				AudioPlay.Play (倒地音效 [Random.Range (0, 倒地音效.Count)]);
			}
			break;

		}
	}

	 /// <summary>
	 /// A target is valid when it is alive, not 非实体, and has one of three collision types. It must
	 /// also lie within 射程+X体积 in x and within 1+Y体积 in y. For example, 射程 1 and X体积 0.5 allow |dx|
	 /// &lt; 1.5.
	 /// </summary>
	 bool 判断目标(Data_主属性_单位 data){
		bool bool1 = true;
		if(bool1 == true) {
			if( !(data.生命值 > 0) || data.非实体){
				bool1 = false;
			}
		}
		if(bool1 == true) {
			if( ! ( data.碰撞类型 == "地面" || data.碰撞类型 == "浮空" || data.碰撞类型 == "低矮" )){
				bool1 = false;
			}
		}
		if(bool1 == true) {
			if( ! ( Mathf.Abs (data.transform.position.x - transform.position.x)  <  射程 + data.X体积 )){
				bool1 = false;
			}
		}
		if(bool1 == true) {
			if( ! ( Mathf.Abs (data.transform.position.y - transform.position.y)  <  1 + data.Y体积 )){
				bool1 = false;
			}
		}
		return bool1;
	}

	/// <summary>
	/// Returns true with no current target, or when the candidate's edge-adjusted x distance is
	/// strictly smaller; on a tie the current target stays.
	/// </summary>
	bool 距离比较(Data_主属性_单位 data){
		bool bool1 = true;

		if (Data.目标) {		
			if (bool1 == true) {
				if (!(Mathf.Abs (data.transform.position.x - transform.position.x) + data.X体积 < Mathf.Abs (Data.目标.transform.position.x - transform.position.x) + Data.目标.GetComponent<Data_主属性_单位> ().X体积)) {
					bool1 = false;
				}
			}
		}
	
		return bool1;
	}

	/// <summary>
	/// Checks only the vertical distance to the cell.
	/// </summary>
	bool 目标判断_地图格子(GameObject data){
		bool bool1 = true;
		if(bool1 == true) {
			if( ! ( Mathf.Abs (data.transform.position.y - transform.position.y)  <  1 )){
				bool1 = false;
			}
		}
		return bool1;
	}

	 /// <summary>
	 /// A unit occupies a cell when it is alive, not 非实体, has 占格 set, and stands within 0.5 of the
	 /// cell centre.
	 /// </summary>
	 bool 目标判断_占格单位(Data_主属性_单位 data ,UnityEngine.Transform Tra){
		bool bool1 = true;
		if(bool1 == true) {
			if( ! ( data.生命值 > 0) || data.非实体){
				bool1 = false;
			}
		}
		if(bool1 == true) {
			if ( ! ( data.占格 == true)){
				bool1 = false;
			}
		}
		if(bool1 == true) {
			if( ! ( Vector2.Distance(data.transform.position , Tra.position) < 0.5f )){
				bool1 = false;
			}
		}
		return bool1;
	}

	/// <summary>
	/// Scans both sides' lists and stops at the first occupant found.
	/// </summary>
	bool 查找占格目标_占格单位(UnityEngine.Transform Tra){
		bool 占格 = false;

		if (占格 == false) {
			for( int i =0;i<Find.DT游戏主属性().单位集1.Count;i++){
				if( Find.DT游戏主属性().单位集1[i] &&  目标判断_占格单位(Find.DT游戏主属性().单位集1[i].GetComponent<Data_主属性_单位>() , Tra) == true ){
					占格 = true;
					break;
				}
			}
		}

		if (占格 == false) {
			for( int i =0;i<Find.DT游戏主属性().单位集2.Count;i++){
				if( Find.DT游戏主属性().单位集2[i] &&  目标判断_占格单位(Find.DT游戏主属性().单位集2[i].GetComponent<Data_主属性_单位>() , Tra) == true ){
					占格 = true;
					break;
				}
			}
		}

		return 占格;
	}
	

}
