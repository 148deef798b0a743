/*
 * Splits a line on single spaces. The first part becomes token and the next up to 20 fill value,
 * with the rest null. For example, "move 1 2" gives token "move" and values "1" and "2". Double
 * spaces yield empty strings.
 */
using UnityEngine;

public class ParseSsv {

  public string token;
  public string[] value = new string[20];


  public ParseSsv () {
  }

  public ParseSsv(string str) {
    txtProcess(str);
  }

  public void txtProcess(string str) {

    string[] sr = str.Split(new char[] { ' ' });
    this.token = sr[0].Trim();
    this.value = new string[20];
    for(int i = 0; i < 20; ++i) {
      if(i < sr.Length - 1) {
        this.value[i] = sr[i + 1].Trim();
      }
      else {
        this.value[i] = null;
      }
    }
  }
}
