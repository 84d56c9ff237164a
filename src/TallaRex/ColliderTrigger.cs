using UnityEngine;





namespace TallaRex {

    public class ColliderTrigger : MonoBehaviour
    {

        public GameManager manager;
        public AudioSource audioGoal;

        // Use this for initialization
        void Start()
        {

        }

        private void OnTriggerEnter(Collider other)
        {
            // Only a collider named exactly Trigger scores; any other object just logs.
            if (other.name == "Trigger")
            {
                audioGoal.Play();
                // The entering object's root must carry a Player, or the next line throws on null.
                Player player = other.transform.root.GetComponent<Player>();
                int point = 1 + Mathf.Abs(Mathf.RoundToInt(player.windX / 20f)); //바람이 쎈 게 점수가 높음, +1은 공 친사람에게 보정치
                point = 1;//그냥 1로 둬도 괜찮을 듯.
                manager.setCombo(true);
                player._isCombo = true;
                manager.increasePoint(point);
                //플레이어가 넣어서 콤보가 왔음을 말한다.

                other.transform.root.transform.GetChild(4).gameObject.SetActive(false);//화살표 숨기기

                Debug.Log("Collision with " + other.name);
            }
            else
            {
                Debug.Log("CLGT");
            }
        }
    }

}
