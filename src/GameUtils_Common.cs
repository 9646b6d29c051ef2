/*
 * Static helpers used across the game for tick and time conversion, colour and text formatting,
 * spawning, destroying and activating objects, coroutine bookkeeping, layer setting, UI bounds and
 * height measuring, shuffling, ASCII conversion and debug timing. The coroutine helpers write the
 * running iterator through a ref so that a later call can stop it. The only other state is the
 * shared random generator and a timer start value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

// 만들어진 클래스에 추가적으로 사용하는 유틸성 함수, 요룬 유틸이는 유니티 GameObject 의 구조 자체에는 손이 가지 않는 속성으로.

public class GameUtils_Common {
    /// <summary>
    /// One generator is shared by every Shuffle call, so successive shuffles continue the same
    /// sequence.
    /// </summary>
    private static System.Random rng = new System.Random();

    /// <summary>
    /// Converts seconds to DateTime ticks at 10,000,000 per second: 90 seconds gives 900,000,000,
    /// the same unit GetCurTick returns.
    /// </summary>
    public static long ToTick(long _Sec) {
        return _Sec * 10000000;
    }

    public static long ToSec(long _Tick) {
        
        // Multiplies by one ten-millionth and truncates, so 25,000,000 ticks gives 2 seconds.
        return (long)(_Tick * 0.0000001);
    }

    /// <summary>
    /// Splits the whole seconds into hours within a day, minutes and seconds without zero padding,
    /// and drops leading fields while they are zero: 3725 seconds gives 1:2:5, 65 gives 1:5, and 9
    /// gives 9.
    /// </summary>
    public static string ToTimeText(long _Tick) {
        long totalSec = ToSec(_Tick);

        int s = (int)(totalSec % 60);
        int m = (int)(totalSec % 3600 / 60);
        int h = (int)(totalSec % 86400 / 3600);
        if (h > 0) {
            return string.Format("{0}:{1}:{2}", h, m, s);
        }
        else if (m > 0) {
            return string.Format("{0}:{1}", m, s);
        }
        else {
            return string.Format("{0}", s);
        }
    }

    /// <summary>
    /// Copies the sprite's region of its texture into a new texture of the same size; GetPixels
    /// needs the source texture to be readable.
    /// </summary>
    public static Texture2D ToTexture2D(Sprite _Sprite) {
        // 새로운 Texture2D 생성
        Texture2D texture = new Texture2D((int) _Sprite.rect.width, (int) _Sprite.rect.height);

        // 스프라이트에 있는 Texture2D에서 rect 영역을 추출한 후 texture에 저장
        Color[] colors = _Sprite.texture.GetPixels((int) _Sprite.textureRect.x,
                                                       (int) _Sprite.textureRect.y,
                                                       (int) _Sprite.textureRect.width,
                                                       (int) _Sprite.textureRect.height);

        // texture에 pixel(Color) 채운다.
        texture.SetPixels(colors);

        // texture에 채운 pixel 적용
        texture.Apply();

        return texture;
    }

    public static long GetCurTick() {
        return System.DateTime.UtcNow.Ticks;
    }

    public static void DestroyChild(Transform _Parent) {
        // Destroy only takes effect after the current frame, so childCount and the child indices
        // stay valid for the whole loop.
        int len = _Parent.childCount;
        for (int i = 0; i < len; i++)
            GameObject.Destroy(_Parent.GetChild(i).gameObject);
    }

    /// <summary>
    /// After the 0x prefix, characters 2-3, 4-5 and 6-7 are the first three hex pairs of the input:
    /// FF8000 gives red 255, green 128 and blue 0, and alpha is always 255.
    /// </summary>
    public static Color32 ToColor(string _HexColor) {
        string hex = "0x" + _HexColor;
        int r = System.Convert.ToInt32(hex.Substring(2, 2), 16);
        int g = System.Convert.ToInt32(hex.Substring(4, 2), 16);
        int b = System.Convert.ToInt32(hex.Substring(6, 2), 16);
        Color32 color = new Color32((byte) r, (byte) g, (byte) b, 255);
        return color;
    }

    public static GameObject AddChild(GameObject _RootObj, GameObject _ClonedObj) {
        return AddChild<Transform>(_RootObj, _ClonedObj).gameObject;
    }

    // ClonedPrefab -> 베이스가 될 프리팹
    // RootObj 로 넣은 GameObject 의 자식으로 들어가지게 됨, 근데 이게 만약 비어있다면, 그냥 루트 상위 씬에 놓이게 된다.
    // 부모 없는거 놓을때 쓰자
    public static T AddChild<T>(GameObject _RootObj,GameObject _ClonedObj) where T : UnityEngine.Component{
        if(_ClonedObj==null)
            return null;

        // Setting the parent keeps the clone's world pose, so the local position, rotation and
        // scale are reset afterwards to place it exactly at the parent's origin.
        GameObject GO = GameObject.Instantiate(_ClonedObj);

        // 변경이 될 오브젝트.
        Transform trans = GO.transform;
        // Root 부모한테 Include.
        if (_RootObj == null) {
            trans.transform.parent = null;
        } else {
            trans.transform.parent = _RootObj.transform;
        }

        // Local Position 0.0.0
        trans.localPosition = Vector3.zero;
        // Local Rotation 0.0.0
        trans.localEulerAngles = Vector3.zero;
        // Scale 1,1,1
        trans.localScale = Vector3.one;

        // Returns null when the clone has no component of type T, but the clone stays in the scene
        // either way.
        return GO.GetComponent<T>();
    }

    public static string GetLog(params object[] _Logs) {
        string logs = string.Empty;

        // Every value, the last one included, is followed by a comma separator, and the whole line
        // is tagged with a blue rich-text label for the Unity console.
        for(int i=0;i<_Logs.Length;i++){
            logs = logs + _Logs[i] + " , ";
        }

        logs = string.Format("<color=blue>로그</color> : {0}",logs);

        return logs;
    }

    public static void SetActive(bool _Active,params GameObject[] _GameObjests){
        for(int i=0;i<_GameObjests.Length;i++){
            if(_GameObjests[i].activeSelf==_Active)
                continue;

            _GameObjests[i].SetActive(_Active);
        }
    }

    // 코루틴 시작 함수.
    public static void StartCoroutine(MonoBehaviour _Obj, System.Collections.IEnumerator _Coroutine, ref System.Collections.IEnumerator _ValueableCoroutine) {
        StartCoroutine(false, _Obj, _Coroutine, ref _ValueableCoroutine);
    }

    // 코루틴 시작 함수
    // 코루틴을 없앨 수도 있으니 넉넉하게 값을 두번을 넣어준다.
    public static void StartCoroutine(bool _Stop, MonoBehaviour _Obj, System.Collections.IEnumerator _Coroutine, ref System.Collections.IEnumerator _ValueableCoroutine) {
        // Unity cannot start a coroutine on an inactive GameObject, so the call returns here and
        // the coroutine, along with any callback it would run, never starts.
        if (_Obj == null || !_Obj.gameObject.activeSelf) {
            return;
        }

        if (_Obj == null || _Coroutine == null)
        {
            return;
        }

        // 먼저 중단시키는지에 대한
        if (_Stop)
        {
            StopCoroutine(_Obj,ref _ValueableCoroutine);
        }

        // Stored through the ref so the caller's field holds the running iterator for a later
        // StopCoroutine; without a stop, an earlier coroutine held in that field keeps running.
        _ValueableCoroutine = _Coroutine;
        _Obj.StartCoroutine(_ValueableCoroutine);


    }

    // 코루틴 중지
    public static void StopCoroutine(MonoBehaviour _Obj, ref System.Collections.IEnumerator _ValueableCoroutine)
    {
        if (_Obj == null || !_Obj.gameObject.activeSelf) {
            return;
        }

        if (_Obj == null || _ValueableCoroutine == null)
        {
            return;
        }
        _Obj.StopCoroutine(_ValueableCoroutine);
        _ValueableCoroutine = null;
    }
	
	public static void SetLayer(string _LayerName,params GameObject[] _Objs) {
        SetLayer(_LayerName, false, _Objs);
	}

	/// <summary>
	/// Sets the layer by name on each object and, when _WithChild is true, recursively on every
	/// descendant.
	/// </summary>
	public static void SetLayer(string _LayerName, bool _WithChild, params GameObject[] _Objs) {
		int intLayer = LayerMask.NameToLayer(_LayerName);
        for (int i = 0; i < _Objs.Length; i++) {
            _Objs[i].layer = intLayer;
            if (_WithChild) {
                Transform tChilds = _Objs[i].transform;
                for (int j = 0; j < tChilds.childCount; j++) {
                    SetLayer(_LayerName, true, tChilds.GetChild(j).gameObject);
                }
            }
        }
	}

    public static string GetMember(object _Object) {
        return JsonConvert.SerializeObject(_Object);
    }

    /// <summary>
    /// Lists the public fields of the runtime type, one line each, as the value followed by the
    /// type name.
    /// </summary>
    public static string GetMember<T>(T t) {
        string memberResult = String.Empty;

        BindingFlags flags =
            BindingFlags.Public |
            BindingFlags.NonPublic |
            BindingFlags.Instance;

        var list = t.GetType().GetFields()
                         .Select(field => field.GetValue(t))
                         .ToList();

        for (int i = 0; i < list.Count; i++) {
            memberResult = memberResult + list[i]?.ToString() + "  , " + list[i]?.GetType() + "\n";
        }

        return memberResult;
    }

    // 앱 종료
    public static void EndGame() {
        Application.Quit();
    }
    
    // rectTransform Bounds 가져오기
    public static Bounds CalculateAbsoluteBounds(Transform _Trans)
    {
        if (_Trans != null) {
            // Includes the transform itself as well as all active descendants; an object whose own
            // active flag is off is skipped.
            var transformComponents = _Trans.GetComponentsInChildren<RectTransform>();
            if (transformComponents.Length == 0)
                return new Bounds(_Trans.position, Vector3.zero);

            var vectorMin = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            var vectorMax = new Vector3(float.MinValue, float.MinValue, float.MinValue);


            foreach (RectTransform rectTrans in transformComponents)
            {
                if (!rectTrans.gameObject.activeSelf)
                    continue;
                
                var ParallelogramCorners = new Vector3[4];
                rectTrans.GetWorldCorners(ParallelogramCorners);

                for (int i = 0; i < 4; i++)
                {
                    var vectorResult = ParallelogramCorners[i];

                    if (vectorResult.x > vectorMax.x)
                        vectorMax.x = vectorResult.x;
                    if (vectorResult.y > vectorMax.y)
                        vectorMax.y = vectorResult.y;
                    if (vectorResult.z > vectorMax.z)
                        vectorMax.z = vectorResult.z;

                    if (vectorResult.x < vectorMin.x)
                        vectorMin.x = vectorResult.x;
                    if (vectorResult.y < vectorMin.y)
                        vectorMin.y = vectorResult.y;
                    if (vectorResult.z < vectorMin.z)
                        vectorMin.z = vectorResult.z;
                }

            }

            // A zero-size box at the minimum corner, grown to the maximum corner, gives an
            // axis-aligned world box covering every measured corner.
            var bounds = new Bounds(vectorMin, Vector3.zero);
            bounds.Encapsulate(vectorMax);
            return bounds;
        }

        return new Bounds(Vector3.zero,Vector3.zero);

    }

    // 자식 Rect Transform 들의 마진까지 포함한 높이측정.
    public static float GetRectTransfomHeight(RectTransform _RT) {
        // Both ends start at 0, so the height always spans the root's local origin: a single child
        // with top offset 50 and bottom offset -50 at local y 10 reaches 60 and -40, giving 100.
        RectTransform[] allRTs = _RT.GetComponentsInChildren<RectTransform>();

        // 최대 높이
        float maxY = 0;

        // 최소 높이
        float minY = 0;

        for (int i = 0; i < allRTs.Length; i++) {
            float calMax = allRTs[i].offsetMax.y + allRTs[i].localPosition.y;
            float calMin = allRTs[i].offsetMin.y + allRTs[i].localPosition.y;

            // 최대 높이 측정시 offsetMax 에 대상의 localPosition y 를 더해준다 (Top Anchor 고려)
            if (maxY < (calMax)) {
                maxY = calMax;
            }

            // 최소 높이 측정시 offsetMin 에 대상의 localPosition y 를 더해준다 (Bottom Anchor 고려)
            if (minY > (calMin)) {
                minY = calMin;
            }

        }

        // 높이계산
        float height = Mathf.Abs(maxY - minY);

        return height;
    }

    // Color Text 처리
    public static string GetColorText(string _HexColor, string _Message) {
        // The hex colour is passed without the leading #.
        return string.Format("<color=#{0}>{1}</color>", _HexColor, _Message);
    }

    // 배열 불규치하게 섞기, 섞은거 보내주기
    public static void Shuffle<T>(IList<T> list) {
        int n = list.Count;
        while (n > 1) {
            n--;
            int k = rng.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

    /// <summary>
    /// UTF-8 both ways, so any text (the Korean strings too) survives a round trip.
    /// </summary>
    public static string ToString(byte[] _Data) {
        return System.Text.Encoding.UTF8.GetString(_Data);
    }

    public static byte[] ToBytes(string _Data) {
        return System.Text.Encoding.UTF8.GetBytes(_Data);
    }




    #region <디버깅 Tool>

    private static float start = 0;
    private static float multiple = 10000;

    public static void StartTimer(string _Message) {
        start = Time.realtimeSinceStartup;
    }

    public static void CenterTimer(string _Message) {
        start = Time.realtimeSinceStartup;
    }

    #endregion
}
