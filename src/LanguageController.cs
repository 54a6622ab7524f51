/*
 * Looks up a static table of keyed two-language strings, picking the first string for a Russian
 * system language and the second for any other.
 */
using UnityEngine;

public class LanguageController : MonoBehaviour {

  public static Trans[] translations = new Trans[]{
		new Trans("unity_failed", new string[] {"Не удалось загрузить видео. Проверьте соединение с интернетом","Failed to load the video. Check internet connection"}),
		new Trans("share", new string[] {" "," "}),
		new Trans("app_name",  new string[] {" "," "}),
    new Trans("tutor1",  new string[] {"Запусти двигатель","Start engine"}),
    new Trans("tutor2",  new string[] {"Включи передачу","Get into gear"}),
    new Trans("tutor3",  new string[] {"Жми на газ!","Go!"}),
    new Trans("video",  new string[] {"Открыть новый элемент за просмотр рекламы?","Open new element for viewing ads?"}),
    new Trans("yes",  new string[] {"Да","Yes"})
	};



	/// <summary>
	/// Linear search where the first matching code wins; an unknown key is returned unchanged, so a
	/// missing entry shows the raw key as its text.
	/// </summary>
	public static string GetString(string s){
		for (var i = 0; i < translations.Length;i++) {
			if (translations [i].code == s) {
				if(Application.systemLanguage == SystemLanguage.Russian)
				{
					return translations [i].val[0];
          
				}else
				{
					return translations [i].val[1];
				}
          }            
        }
        return s;
    }
    /// <summary>
    /// Each val array needs at least two strings, because index 1 is read on every non-Russian
    /// system.
    /// </summary>
    public class Trans{
		public string code;
		public string[] val;

		public Trans(string code, string[] val){
			this.code = code;
			this.val = val;
		}
	}

}
