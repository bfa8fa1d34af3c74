using UnityEngine;

public class CubeEnemy : MonoBehaviour {

	public float Speed = 5;  //CubeEnemyの速度
	public float Jump = 300f; //CubeEnemyのジャンプ力
	public float DetectDistance = 10f;  //CubeEnemyが攻撃する距離(黄色)
	public float DamageDistance = 2f;　//CubeEnemyのダメージ処理をする距離(赤)
	public float DamageForce = 2f; //HungryCubeのダメージ値
	private Vector3 Vec;
	private float Distance;
	
	private GameObject Player; //Playerの格納

	private Rigidbody Rig; //CubeEnemyのRigidbody
	private float NextTime;

	// Use this for initialization
	void Start () {
		Player = GameObject.FindGameObjectWithTag("Player"); //Playerタグがついたオブジェクトを探す
		this.Rig = GetComponent<Rigidbody>(); //GetComponent　かき集めたRigidbody
	}


	// Update is called once per frame
	void Update () {
		
	//player と　hungrycube　の距離を計算するやつ
		Distance = Vector3.Distance(Player.transform.position, this.Rig.transform.position);//vector3.distance
		 
		// NextTime starts at 0, so the cube stays idle for the first 4 seconds; Bomb resets it,
		// pausing both Update and FixedUpdate.
		if (NextTime + 4 < Time.time){ // 前回の攻撃から4秒経過していれば
			if (Distance <= this.DetectDistance) { // 距離が黄色以下なら行動開始
				if(Distance <= this.DamageDistance){
					Bomb();
					NextTime = Time.time;
				}
				this.Vec = Player.transform.position - this.Rig.transform.position; //Vecに「Player の位置情報　- HugryCube の　位置情報」 を代入する
				Vec.y = Mathf.Clamp01(Vec.y); // Vec.yの値は0~1である
				if(Rig.velocity == Vector3.zero){ //Hungry Cube のRigidbodyのVelocityがVector3.zero = (0,0,0)なら以下を実行
					// Only a fully resting body jumps: with Jump 300 and Speed 5 the upward force
					// is 1500 per physics step until Update recomputes Vec.
					Vec.y = this.Jump; //VecはJumpで飛ぶ 
				}
			}
		}
	}

	void FixedUpdate(){ //物理演算独特のfunction
		if (NextTime + 4 < Time.time){ // 前回の攻撃から4秒経過していれば
			if (Distance <= this.DetectDistance) { // 距離が黄色以下なら行動開始	

				this.Rig.AddForce(this.Vec * this.Speed); //HugryCubeのRigidbodyにVec * Speedの力を加える
		}	
	}
}

	private void Bomb() {
		AudioController.Play ("CubeEnemy");
		// The knockback is random: x and z in -0.5..0.5, y in 0..0.5.
		Player.GetComponent<vp_FPController>().AddForce(Random.Range(-0.5f,0.5f),Random.value / 2f,Random.Range(-0.5f,0.5f));
		vp_FPPlayerEventHandler player = Player.GetComponent<vp_FPPlayerEventHandler>();
		player.BombShake.Send(DamageForce);
	}
}
