/*
 * Builds a singleton dictionary of English and Russian texts keyed by name and returns the text
 * matching the device language. The static inst instance is created the first time the class is
 * used, and its constructor fills the dictionary. GetString calls GetLanguage on every lookup,
 * which reads Application.systemLanguage each time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Localization {
  public static Localization inst = new Localization();

  public Dictionary<string, StrFormat> LocalizationDict;

  public Localization() {
    Dictionary<string, StrFormat> dict = new Dictionary<string, StrFormat>();
    // Dictionary.Add throws on a repeated key, so every key added here must be distinct.
    dict.Add("ShowAdDesc", new StrFormat() {
      EngBody = "Open new element for viewing ads?",
        RuBody = "Открыть новый элемент после просмотра рекламы?"
    });

    dict.Add("ShowAdDescSpec", new StrFormat() {
      EngBody = "Not enough coins. Watch ads and get 100 coins?",
        RuBody = "Не хватает монет. Посмотреть видео и получить 100 монет?"
    });

    dict.Add("ShowAdDescSpecPlus", new StrFormat() {
      EngBody = "Watch ads and get 100 coins?",
        RuBody = " Посмотреть видео и получить 100 монет?"
    });

    dict.Add("do", new StrFormat() {
      EngBody = "Yes",
        RuBody = "Да"
    });

    dict.Add("loading", new StrFormat() {
      EngBody = "Loading...",
        RuBody = "Загрузка.."
    });

    dict.Add("close", new StrFormat() {
      EngBody = "No",
        RuBody = "Нет"
    });

    dict.Add("ErrAds", new StrFormat() {
      EngBody = "Failed to load the video. Check internet connection",
        RuBody = "Ошибка при загрузке видео. Проверьте интернет соединение"
    });

    dict.Add("PrivPolice", new StrFormat() {
      EngBody = "Privacy Policy",
        RuBody = "Политика Конфеденциальности"
    });

    dict.Add("share", new StrFormat() {
      EngBody = "Share",
        RuBody = "Поделиться"
    });

    dict.Add("appName", new StrFormat() {
      EngBody = "Driving Car Simulator ",
        RuBody = "Driving Car Simulator "
    });

    dict.Add("shake", new StrFormat() {
      EngBody = "Shake!!!",
        RuBody = "Потряси!!!"
    });

    LocalizationDict = dict;
  }

  public stringFormatLang GetLanguage() {
    SystemLanguage sysLang = Application.systemLanguage;
    Debug.Log(sysLang);
    // Ukrainian also gets the Russian text, and every other language falls back to English.
    if (sysLang == SystemLanguage.Russian || sysLang == SystemLanguage.Ukrainian) {
      return stringFormatLang.Russian;
    }
    return stringFormatLang.English;
  }

  public string GetString(string key) {
    // Returned when the key is absent, so a missing key shows this placeholder rather than the key
    // itself.
    string str = "parse error";

    if (LocalizationDict.ContainsKey(key)) {
      // Any result other than English, which here means Russian, reads RuBody.
      if (GetLanguage() == stringFormatLang.English) {
        str = LocalizationDict[key].EngBody;
      } else {
        str = LocalizationDict[key].RuBody;
      }
    }
    return str;
  }

  public class StrFormat {
    public string EngBody;
    public string RuBody;
  }
}
