/*
 * Splits one line on commas into exactly 20 trimmed slots. Missing slots become null and extra
 * fields are dropped. For example, "a, b" gives "a", "b", then 18 nulls.
 */
using UnityEngine;

public class ParseCsv {

  public string[] value = new string[20];


  public ParseCsv () {
  }

  public ParseCsv(string str) {
    txtProcess(str);
  }

  public void txtProcess(string str) {

    string[] sr = str.Split(new char[] { ',' });
    for(int i = 0; i < 20; ++i) {
      if(i < sr.Length) {
        this.value[i] = sr[i].Trim();
      }
      else {
        this.value[i] = null;
      }
    }
  }
}
