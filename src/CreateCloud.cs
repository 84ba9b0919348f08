/*
 * Spawns drifting clouds at random and destroys them once they leave the view. Each frame, Update
 * may create one cloud at x -6 from one of two prefabs and attach a CloudMove with a chosen speed.
 * It then scans cloudList and destroys clouds whose x has passed 6.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateCloud : MonoBehaviour {
	private List<GameObject> cloudList;
	//创建云
	public GameObject cloudObj1;
	public GameObject cloudObj2;
    int randCreateCount = 0;
    private float[] speed = new float[] { 0.005F, 0.01f,0.015f,0.020f};
    private int randSpeedId;
    private float[] depthZ = new float[] { -0.3f,-5f};
    private int randDepthId;
	void Start () {
		cloudList = new List<GameObject>();
	}

    void Update() {
        CreateCloudMove();
        RemoveCloud();
    }

    void CreateCloudMove() {
        // Only a roll of 0 out of 300 creates a cloud, so on average one frame in 300 spawns one.
        int isCreateCloud = Random.Range(0, 300);
        //创建是为0时create云
        if (isCreateCloud == 0)
        {
            GameObject cloud = null;
            // This one roll picks the prefab, the depth and the speed: randCloud 6 gives
            // cloudObj1, depth -0.3 and speed[2] = 0.015, while randCloud 7 gives cloudObj2, depth
            // -5 and speed[3] = 0.02.
            int randCloud = Random.Range(0, 10);
            //创建云
            if (randCloud % 2 == 0)
            {
                cloud = (GameObject)Instantiate(cloudObj1);
            }
            else if (randCloud % 2 == 1)
            {
                cloud = (GameObject)Instantiate(cloudObj2);
            }
            //创建坐标
            Vector3 pos = new Vector3(-6F, Random.Range(-2.4F,2.4F), depthZ[randCloud % 2]);

            cloud.transform.position = pos;
            //设置速度
            CloudMove script = cloud.AddComponent<CloudMove>();
            //随机速度
            script.moveSpeed = speed[randCloud%4];
            //添加到数组
            cloudList.Add(cloud);
        }
    }

    void RemoveCloud() {
        for (int i = 0; i < cloudList.Count; i++)
        {
            if (cloudList[i].transform.position.x > 6f)
            {
                Destroy(cloudList[i]);
                cloudList.RemoveAt(i);
            }
        }
    }
}
