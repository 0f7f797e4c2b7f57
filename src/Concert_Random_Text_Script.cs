/*
 * Builds a random Japanese sentence from fixed word lists and stores it in an ORK game variable.
 * Update runs the whole process only in frames where LanvaNex.GetButtonDown("Dodge") returns true.
 * On such a frame it first calls pickWords, which refills every word-slot field below from the
 * arrays. It then rolls one of 23 templates that join some of those slots with fixed particles and
 * punctuation. The slot fields are the only link between the two methods, so pickWords must run
 * before the template is built, or the template would reuse words from the previous press. After
 * that the first character is passed through char.ToUpper, and the result is written to the
 * "DialogueSentence" variable.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using ORKFramework;

/// <summary>
/// A MonoBehaviour, so Unity calls Update on it each frame while the component is enabled. All
/// words live in the instance fields and arrays below.
/// </summary>
public class Concert_Random_Text_Script : MonoBehaviour {

    /// <summary>
    /// Public, so Unity serializes it and exposes it in the Inspector. When it has any entries, all
    /// four noun slots are drawn from it instead of nounsArray, and no prefixes are added. When it
    /// is empty, the built-in list with its prefix chance is used.
    /// </summary>
    public string[] specialNouns;

    /// <summary>
    /// Drawn from knowArray. It is used only by templates 6 and 17, where a literal such as "ような"
    /// or "ことは" follows it.
    /// </summary>
    string know;
    string noun;
    string noun2;
    string noun3;
    string noun4;
    string verb;
    string verb2;
    string verb3;
    string adjective;
    string adjective2;
    /// <summary>
    /// All three are drawn independently from the same list. preposition3 appears only in template
    /// 22.
    /// </summary>
    string preposition, preposition2, preposition3;
    string conjunction;
    /// <summary>
    /// Each is drawn independently, and many entries of determinersArray are empty. A template that
    /// starts with a determiner therefore often starts directly with the adjective or noun.
    /// </summary>
    string determiner, determiner2, determiner3;
    string prefix;
    string prefix2;
    string prefix3;
    /// <summary>
    /// pronounI_You_They is used by templates 3, 6, 15 and 17. Template 6 uses it twice, so both
    /// places always show the same pronoun. pronoun and posPronoun are used by templates 4 and 23,
    /// and posPronoun also by template 11.
    /// </summary>
    string pronoun, pronounI_You_They, posPronoun;
    string negative;
    string notNever;
    string adverb, adverb2;
    string endingAddOn;
    /// <summary>
    /// sentence is rebuilt on every press. sentenceCapitalized is the copy that is actually stored
    /// in the game variable.
    /// </summary>
    string sentence, sentenceCapitalized;
    /// <summary>
    /// Chosen in Update in the range 1 to 23. Each value selects exactly one template branch.
    /// </summary>
    int sentenceType;
    /// <summary>
    /// Scratch value holding a noun plus a suffix. It is copied into adjective or adjective2 in the
    /// rare suffix case.
    /// </summary>
    string suffixedAdjective;
    /// <summary>
    /// Reused for both adjective rolls. A value of 0 (1 chance in 25) picks the noun-plus-suffix
    /// form.
    /// </summary>
    int adjectiveRandomNumber;
    /// <summary>
    /// verb_MZ1 feeds templates 3 and 19, each time directly followed by negative.
    /// </summary>
    string verb_MZ1, verb_MZ2;
    string verb_MI1, verb_MI2;
    string know_M;
    /// <summary>
    /// verb_T1 is the most shared verb slot. It appears in templates 1, 4, 13, 16, 20 and 21.
    /// </summary>
    string verb_T1, verb_T2;
    /// <summary>
    /// Used only by template 5.
    /// </summary>
    string know_MH;
    string verb_NoMI;
    /// <summary>
    /// Used by templates 18 and 20. Template 20 appends "り" right after it.
    /// </summary>
    string verb_R18_20;
    /// <summary>
    /// Used only by template 18, after "どれほど".
    /// </summary>
    string adverb_18;
    string verb_NoT;
    string pronoun_No;
    /// <summary>
    /// Used only by template 23, directly followed by negative.
    /// </summary>
    string verb_T_MZ;
    /// <summary>
    /// Used only by template 20, where it opens the sentence.
    /// </summary>
    string verb_SK;

    /// <summary>
    /// Pool for the four noun slots when specialNouns is empty. It is also the source of the noun
    /// used in the rare suffixed adjective, even when specialNouns is set. Some entries, such as 手,
    /// 手袋 and 心臓, appear twice, so they are twice as likely to be drawn.
    /// </summary>
    string[] nounsArray = {
        "スキル",
        "TV",
        "泡",
        "鼻歌",
        "手袋",
        "ビーム",
        "手",
        "心臓",
        "顔",
        "船",
        "日",
        "風",
        "空気",
        "歌",
        "匂い",
        "疑惑",
        "憂い",
        "木",
        "太陽",
        "ショー",
        "問題",
        "群衆",
        "奸智",
        "手袋",
        "武器",
        "点",
        "端",
        "川",
        "円",
        "床",
        "数",
        "動物",
        "昏睡",
        "隕石",
        "価値",
        "念頭",
        "砦",
        "犬",
        "土地",
        "考え",
        "レーダー",
        "絹",
        "皿",
        "羽",
        "ドリル",
        "洞窟",
        "人",
        "鏡",
        "炉",
        "骸骨",
        "噴水",
        "妄想",
        "呪文",
        "海原",
        "真実",
        "産物",
        "拡大",
        "虫",
        "生物",
        "計画",
        "人生",
        "野獣",
        "希望",
        "腺",
        "破滅",
        "季節",
        "腐食",
        "情熱",
        "運命",
        "容器",
        "痛み",
        "闘争",
        "薬品",
        "歯",
        "光線",
        "精神",
        "感触",
        "泥",
        "真空",
        "エンジン",
        "機械",
        "車輪",
        "脂肪",
        "記憶",
        "衣服",
        "行為",
        "道",
        "ノイズ",
        "ドーム",
        "存在",
        "傾向",
        "パッチ",
        "手",
        "芋虫",
        "石",
        "色",
        "結晶",
        "火",
        "家具",
        "世界",
        "神経",
        "分野",
        "心臓",
        "仕事",

    };

    /// <summary>
    /// Pool for adjective and adjective2 in 24 of 25 rolls. Repeated entries such as 静かな, 小さい, 命の
    /// and 恐ろしい are twice as likely to be drawn.
    /// </summary>
    string[] adjectivesArray = {
        "小さい",
        "大きい",
        "きしむ",
        "高い",
        "柔らかい",
        "垂れ下がった",
        "静かな",
        "健康的な",
        "輝かしい",
        "本当の",
        "弱い",
        "健全な",
        "無数の",
        "悲惨な",
        "遅い",
        "孤立した",
        "無重力の",
        "暗い",
        "這い回る",
        "醜い",
        "役立たずな",
        "役立つ",
        "使い古した",
        "滑らかな",
        "黒焦げの",
        "静かな",
        "盲目の",
        "無駄な",
        "基本的な",
        "発達した",
        "命の",
        "落ちた",
        "死すべき",
        "光る",
        "嬉しそうな",
        "厳しい",
        "憂鬱な",
        "巨大な",
        "燦然と輝く",
        "流離う",
        "優しい",
        "兵器化された",
        "感傷的な",
        "正しい",
        "運動性の",
        "若い",
        "不完全な",
        "横柄な",
        "コソコソした",
        "命の",
        "問題を起こす",
        "強く刺激する",
        "干乾びた",
        "嫌な臭いの",
        "神聖な",
        "弛んだ",
        "機械化された",
        "小さい",
        "燃えている",
        "宿命的な",
        "覚えにくい",
        "陽気な",
        "従順な",
        "ジューシーな",
        "TVで放映された",
        "球状の",
        "修正された",
        "増大した",
        "気高い",
        "期待の",
        "耐えられる",
        "精神の",
        "使用可能な",
        "悪い",
        "小さな節のある",
        "円形の",
        "禁じられた",
        "恐ろしい",
        "素晴らしい",
        "プラチナの",
        "膨らんだ",
        "青い",
        "モノクロの",
        "広がった",
        "突然変異の",
        "回転する",
        "身体の",
        "恐ろしい",
        "穏やかな",
        "縮んだ",
        "具体的な",
        "抽象的な",
        "落胆した",
        "僅かな",
        "綺麗な",
        "変わりやすい",
        "吸収性の",
        "鱗に覆われた",
        "巻きひげ状の",
        "より大きな",
        "液状の",
        "固形の",
        "気体の",
        "名高い",
        "壊れた",
        "大破した",
        "変色した"
    };

    /// <summary>
    /// Particle phrases that templates append directly after a noun or noun phrase. No space is
    /// inserted, so each entry must read correctly when glued to the word before it.
    /// </summary>
    string[] prepositionsArray = {
        "はここに",
        "のために",
        "の上で",
        "の下で",
        "の中に",
        "の近くに",
        "を離れて",
        "の中で",
        "のおかげで",
        "から外へ",
        "にもかかわらず",
        "の上に",
        "において",
        "のそばに",
        "の",
        "と",
        "の外で",
        "の下で",
        "で",
    };

    /// <summary>
    /// Source for adverb and adverb2, which are drawn separately. 完全に is listed twice.
    /// </summary>
    string[] adverbsArray = {
        "残念ながら",
        "確かに",
        "いつも",
        "愚かにも",
        "本当に",
        "乾いて",
        "激しく",
        "薄く",
        "強く",
        "明白に",
        "ノロノロと",
        "厳格に",
        "大いに",
        "主に",
        "部分的に",
        "完全に",
        "露骨に",
        "すっかり",
        "急速に",
        "無頓着に",
        "雑に",
        "幸いに",
        "繊細に",
        "間違って",
        "無駄に",
        "ひどく",
        "驚くほど",
        "わざと",
        "完全に"
    };

    /// <summary>
    /// Placed by templates after "、" or between two clauses. It is drawn once per press, so
    /// templates that use it twice would repeat it.
    /// </summary>
    string[] conjunctionsArray = {
        "もしくは",
        "それと",
        "しかし",
        "それにもかかわらず",
    };

    /// <summary>
    /// 9 of the 18 entries are empty strings. Roughly half of all determiner draws therefore add
    /// nothing to the sentence.
    /// </summary>
    string[] determinersArray = {
        "私の",
        "それの",
        "あなたの",
        "私たちの",
        "彼らの",
        "",
        "この",
        "あの",
        "他の",
        "",
        "その人の",
        "",
        "",
        "",
        "",
        "",
        "",
        "",
    };

    /// <summary>
    /// Templates 4, 11 and 23 follow this word with "もの".
    /// </summary>
    string[] possessivePronounsArray = {
        "あなたの",
        "私たちの",
        "それの",
        "別の人の",
        "私の"
    };

    /// <summary>
    /// Appended by templates 3, 19 and 23 right after a verb form that has no ending of its own.
    /// </summary>
    string[] negativesArray = {
        "ない",
        "ないことに疑いはない",
        "ないとお断りする",
        "ないと拒否する"
    };

    /// <summary>
    /// Used only by template 17, right after noun2.
    /// </summary>
    string[] notNeverArray = {
        "ではない",
        "ではないことに疑いはない",
        "に反対している",
        "に反している"
    };

    /// <summary>
    /// 誰か fills 3 of the 5 entries, so it is picked about 60% of the time.
    /// </summary>
    string[] pronounsArray = {
        "誰か",
        "それ",
        "誰か",
        "誰か",
        "何か"
    };

    /// <summary>
    /// Source for the pronoun that starts templates 3, 15 and 6. Templates 6 and 17 also use it as
    /// the subject before "が".
    /// </summary>
    string[] pronounsI_You_TheyArray = {
        "私",
        "あなた",
        "彼ら"
    };

    /// <summary>
    /// Dictionary-form entries feeding the know slot.
    /// </summary>
    string[] knowArray = {
        "知る",
        "わかる",
        "認める",
        "理解する",
        "見抜く",
        "気づく"
    };

    /// <summary>
    /// Only templates 18 and 19 append this tail. Template 18 adds it after its closing "。", and
    /// template 19 adds it after a "、".
    /// </summary>
    string[] endingAddOnArray =
    {
        "しかし、その代償は？",
        "そして、誰のせいなのか？",
        "ああ、でもその通りだ。",
        "賢者が予言したように。",
        "だから、そういう次第だ。",
        "そして仕方ないんだ！",
        "本当に。",
        "OK?"
    };

    /// <summary>
    /// Glued onto a random noun from nounsArray to make an adjective substitute, in the 1-in-25
    /// case of each adjective roll.
    /// </summary>
    string[] suffixArrayNounToAdjective = {
        "もどき",
        "のような",
        "っぽい",
        "でいっぱいの",
        "のない",
        "に満ちた",
    };

    /// <summary>
    /// Glued with no separator in front of a noun when the prefix roll succeeds. 半分の appears twice.
    /// </summary>
    string[] prefixArray = {
        "運命の",
        "月の",
        "水の",
        "反",
        "自動の",
        "双",
        "反対の",
        "半分の",
        "過度な",
        "下の",
        "大きな",
        "小さな",
        "中間の",
        "単",
        "多数の",
        "上の",
        "近くの",
        "超",
        "準",
        "後ろの",
        "半分の",
        "偽の",
        "三倍の",
        "極",
        "副",
        "主要な",
        "無",
    };

    /// <summary>
    /// Chance out of 100 that a built-in noun gets a prefix. The roll is 0 to 99, compared with
    /// "&lt;". At 5, rolls 0 to 4 succeed, which is 5%. At 0 no prefix ever appears, and at 100
    /// every noun gets one.
    /// </summary>
    int prefixProbability = 5;
    /// <summary>
    /// Overwritten by a new roll before every comparison, so its starting value never affects the
    /// outcome.
    /// </summary>
    int prefixRandomRoll = 5;

    /// <summary>
    /// Entries carry a leading particle such as を, に or の. They feed verb_MI1 and verb_MI2, which
    /// are used by templates 2, 5, 7, 8, 9 and 10.
    /// </summary>
    string[] verbs_meirei_Array = {
        "に溶けろ",
        "を嘆け",
        "に変われ",
        "を横切れ",
        "を浴びろ",
        "を積み上げろ",
        "を奪え",
        "を抜粋しろ",
        "を後悔しろ",
        "を調べろ",
        "を悩ませろ",
        "を横領しろ",
        "を縛れ",
        "を変形させろ",
        "を盗め",
        "を攻撃しろ",
        "を対処しろ",
        "を密封しろ",
        "を縛り上げろ",
        "を跳ね返らせろ",
        "を周回しろ",
        "を運転しろ",
        "を進め",
        "を燃やせ",
        "を話せ",
        "を落とせ",
        "を教練しろ",
        "になれ",
        "を試せ",
        "を恣にしろ",
        "を嘆き悲しめ",
        "を撫でろ",
        "を褒めろ",
        "を破壊しろ",
        "に報復しろ",
        "を爆発させろ",
        "を騙せ",
        "を避けろ",
        "を明示しろ",
        "を目撃しろ",
        "を実現しろ",
        "を抱擁しろ",
        "を空中浮遊させろ",
        "を赦免しろ",
        "を追放しろ",
        "を改竄しろ",
        "を操縦しろ",
        "を考慮しろ",
        "を与えろ",
        "を忘れろ",
        "を思い出せ",
        "を近づけろ",
        "を酷評しろ",
        "を液体にしろ",
        "を堕落させろ",
        "を歌え",
        "を水和しろ",
        "を冷やせ",
        "を救え",
        "を揚げろ",
        "を押し出せ",
        "を強く願え",
        "を妨げろ",
        "を掻き鳴らせ",
        "に苦しめ",
        "に織り目を出せ",
        "を台無しにしろ",
        "を踊れ",
        "を打ち負かせ",
        "に浸かれ",
        "を働け",
        "を静めろ",
        "を拘束しろ",
        "を爆破しろ",
        "を消化しろ",
        "を振動させろ",
        "を転がれ",
        "を維持しろ",
        "を集める",
        "を掘り起こせ",
        "に水分補給しろ",
        "を用意しろ",
        "を浄化しろ",
        "を踊れ",
        "を刈れ",
        "の見本を取れ",
        "を確認しろ",
        "を強打しろ",
        "を伸ばせ",
    };

    /// <summary>
    /// Entries have no leading particle. They feed verb (templates 6 and 15) and verb2 (template
    /// 15).
    /// </summary>
    string[] verbs_syuushi_Array =
    {
        "溶ける",
        "嘆く",
        "変わる",
        "横切る",
        "浴びる",
        "積み上げる",
        "奪う",
        "抜粋する",
        "後悔する",
        "調べる",
        "悩ます",
        "横領する",
        "縛る",
        "変形させる",
        "盗む",
        "攻撃する",
        "対処する",
        "密封する",
        "縛り上げる",
        "跳ね返る",
        "周回する",
        "運転する",
        "進む",
        "燃える",
        "話す",
        "落とす",
        "教練する",
        "相応しい",
        "試す",
        "恣にする",
        "嘆き悲しむ",
        "撫でる",
        "褒める",
        "破壊する",
        "報復する",
        "爆発する",
        "騙す",
        "避ける",
        "明示する",
        "目撃する",
        "実現する",
        "抱擁する",
        "空中浮遊する",
        "赦免する",
        "追放する",
        "改竄する",
        "操縦する",
        "考慮する",
        "与える",
        "忘れる",
        "思い出す",
        "近づく",
        "酷評する",
        "液体になる",
        "堕落させる",
        "歌う",
        "水和する",
        "冷やす",
        "救う",
        "揚げる",
        "押し出す",
        "強く願う",
        "妨げる",
        "掻き鳴らす",
        "苦しむ",
        "織り目を出す",
        "台無しにする",
        "踊る",
        "打ち負かす",
        "浸かる",
        "働く",
        "静まる",
        "拘束する",
        "爆破する",
        "消化する",
        "振動する",
        "転がる",
        "維持する",
        "集まる",
        "掘り起こす",
        "水分補給する",
        "用意する",
        "浄化する",
        "踊る",
        "刈る",
        "見本を取る",
        "確認する",
        "強打する",
        "伸ばす"
    };

    /// <summary>
    /// Entries end in a stem with no final ending. They feed verb_MZ1, whose templates always add a
    /// negativesArray entry after it.
    /// </summary>
    string[] verbs_mizen_Array =
    {
        "に溶け",
        "を嘆か",
        "に変わら",
        "を横切ら",
        "を浴び",
        "を積み上げ",
        "を奪わ",
        "を抜粋し",
        "を後悔し",
        "を調べ",
        "を悩ませ",
        "を横領し",
        "を縛ら",
        "を変形させ",
        "を盗ま",
        "を攻撃し",
        "を対処し",
        "を密封し",
        "を縛り上げ",
        "を跳ね返らせ",
        "を周回し",
        "を運転し",
        "を進ま",
        "を燃え",
        "を話さ",
        "を落とさ",
        "を教練し",
        "になら",
        "を試さ",
        "を恣にし",
        "を嘆き悲しま",
        "を撫で",
        "を褒め",
        "を破壊し",
        "に報復し",
        "を爆発させ",
        "を騙さ",
        "を避け",
        "を明示し",
        "を目撃し",
        "を実現し",
        "を抱擁し",
        "を空中浮遊させ",
        "を赦免し",
        "を追放し",
        "を改竄し",
        "を操縦し",
        "を考慮し",
        "を与え",
        "を忘れ",
        "を思い出さ",
        "に近づか",
        "を酷評し",
        "を液体にさせ",
        "を堕落させ",
        "を歌わ",
        "を水和し",
        "を冷やさ",
        "を救わ",
        "を揚げ",
        "を押し出さ",
        "を強く願わ",
        "を妨げ",
        "を掻き鳴らさ",
        "に苦しま",
        "に織り目を出さ",
        "を台無しにし",
        "を踊ら",
        "を打ち負かさ",
        "に浸から",
        "を働か",
        "を静め",
        "を拘束し",
        "を爆破し",
        "を消化し",
        "を振動させ",
        "を転がら",
        "を維持し",
        "に集まら",
        "を掘り起こさ",
        "に水分補給し",
        "を用意し",
        "を浄化し",
        "を踊ら",
        "を刈ら",
        "の見本を取ら",
        "を確認し",
        "を強打し",
        "を伸ばさ"
    };

    string[] know_mizen_Array =
    {
        "知ら",
        "わから",
        "認め",
        "理解し",
        "見抜か",
        "気づか"
    };

    /// <summary>
    /// Entries carry a leading particle. They feed verb_T1, which the templates place right after a
    /// noun.
    /// </summary>
    string[] verbs_tadou = {
        "を溶かす",
        "を嘆く",
        "を変える",
        "を横切る",
        "を浴びせる",
        "を積み上げる",
        "を奪う",
        "を抜粋する",
        "を後悔する",
        "を調べる",
        "を悩ます",
        "を横領する",
        "を縛る",
        "を変形させる",
        "を盗む",
        "を攻撃する",
        "を対処する",
        "を密封する",
        "を縛り上げる",
        "を跳ね返す",
        "を周回する",
        "を運転する",
        "を進ませる",
        "を燃やす",
        "を話す",
        "を落とす",
        "を教練する",
        "になる",
        "を試す",
        "を恣にする",
        "を嘆き悲しませる",
        "を撫でる",
        "を褒める",
        "を破壊する",
        "に報復させる",
        "を爆発させる",
        "を騙す",
        "を避ける",
        "を明示する",
        "を目撃する",
        "を実現する",
        "を抱擁する",
        "を空中浮遊させる",
        "を赦免する",
        "を追放する",
        "を改竄する",
        "を操縦する",
        "を考慮する",
        "を与える",
        "を忘れる",
        "を思い出す",
        "に近づく",
        "を酷評する",
        "を液体にする",
        "を堕落させる",
        "を歌う",
        "を水和する",
        "を冷やす",
        "を救う",
        "を揚げる",
        "を押し出す",
        "を強く願う",
        "を妨げる",
        "を掻き鳴らす",
        "を被る",
        "に織り目を出す",
        "を台無しにする",
        "を踊る",
        "を打ち負かす",
        "を浸す",
        "を働かせる",
        "を静める",
        "を拘束する",
        "を爆破する",
        "を消化する",
        "を振動させる",
        "を転がす",
        "を維持する",
        "を集める",
        "を掘り起こす",
        "に水分補給する",
        "を用意する",
        "を浄化する",
        "を踊る",
        "を刈る",
        "の見本を取る",
        "を確認する",
        "を強打する",
        "を伸ばす"
    };

    /// <summary>
    /// Source for know_MH, used only by template 5 after a noun.
    /// </summary>
    string[] know_meireihitei_Array =
    {
        "を知らせるな",
        "をわからせるな",
        "を認めるな",
        "を理解するな",
        "を見抜かれるな",
        "を気づかせるな"
    };

    /// <summary>
    /// Like verbs_meirei_Array but without a leading particle. That is why template 12 puts
    /// preposition2 in front of verb_NoMI.
    /// </summary>
    string[] verbs_meirei_nozyoshi_Array =
    {
        "溶けろ",
        "嘆け",
        "変われ",
        "横切れ",
        "浴びろ",
        "積み上げろ",
        "奪え",
        "抜粋しろ",
        "後悔しろ",
        "調べろ",
        "悩ませろ",
        "横領しろ",
        "縛れ",
        "変形させろ",
        "盗め",
        "攻撃しろ",
        "対処しろ",
        "密封しろ",
        "縛り上げろ",
        "跳ね返らせろ",
        "周回しろ",
        "運転しろ",
        "進め",
        "燃えろ",
        "話せ",
        "落とせ",
        "教練しろ",
        "なれ",
        "試せ",
        "恣にしろ",
        "嘆き悲しめ",
        "撫でろ",
        "褒めろ",
        "破壊しろ",
        "報復しろ",
        "爆発させろ",
        "騙せ",
        "避けろ",
        "明示しろ",
        "目撃しろ",
        "実現しろ",
        "抱擁しろ",
        "空中浮遊させろ",
        "赦免しろ",
        "追放しろ",
        "改竄しろ",
        "操縦しろ",
        "考慮しろ",
        "与えろ",
        "忘れろ",
        "思い出せ",
        "近づけろ",
        "酷評しろ",
        "液体にしろ",
        "堕落させろ",
        "歌え",
        "水和しろ",
        "冷やせ",
        "救え",
        "揚げろ",
        "押し出せ",
        "強く願え",
        "妨げろ",
        "掻き鳴らせ",
        "苦しめ",
        "織り目を出せ",
        "台無しにしろ",
        "踊れ",
        "打ち負かせ",
        "浸かれ",
        "働け",
        "静めろ",
        "拘束しろ",
        "爆破しろ",
        "消化しろ",
        "振動させろ",
        "転がれ",
        "維持しろ",
        "集める",
        "掘り起こせ",
        "水分補給しろ",
        "用意しろ",
        "浄化しろ",
        "踊れ",
        "刈れ",
        "見本を取れ",
        "確認しろ",
        "強打しろ",
        "伸ばせ"
    };

    /// <summary>
    /// Source for verb_R18_20. Template 18 follows it with "ことが", and template 20 with "り".
    /// </summary>
    string[] verbs_renyou_18_20_Array =
    {
        "を溶かした",
        "を嘆いた",
        "を変えた",
        "を横切った",
        "を浴びせた",
        "を積み上げた",
        "を奪った",
        "を抜粋した",
        "を後悔した",
        "を調べた",
        "を悩ました",
        "を横領した",
        "を縛った",
        "を変形させた",
        "を盗んだ",
        "を攻撃した",
        "を対処した",
        "を密封した",
        "を縛り上げた",
        "を跳ね返した",
        "を周回した",
        "を運転した",
        "を進ませた",
        "を燃やした",
        "を話した",
        "を落とした",
        "を教練した",
        "になった",
        "を試した",
        "を恣にした",
        "を嘆き悲しませた",
        "を撫でた",
        "を褒めた",
        "を破壊した",
        "に報復させた",
        "を爆発させた",
        "を騙した",
        "を避けた",
        "を明示した",
        "を目撃した",
        "を実現した",
        "を抱擁した",
        "を空中浮遊させた",
        "を赦免した",
        "を追放した",
        "を改竄した",
        "を操縦した",
        "を考慮した",
        "を与えた",
        "を忘れた",
        "を思い出した",
        "に近づいた",
        "を酷評した",
        "を液体にした",
        "を堕落させた",
        "を歌った",
        "を水和した",
        "を冷やした",
        "を救った",
        "を揚げた",
        "を押し出した",
        "を強く願った",
        "を妨げた",
        "を掻き鳴らした",
        "を被った",
        "に織り目を出した",
        "を台無しにした",
        "を踊った",
        "を打ち負かした",
        "を浸した",
        "を働かせた",
        "を静めた",
        "を拘束した",
        "を爆破した",
        "を消化した",
        "を振動させた",
        "を転がした",
        "を維持した",
        "を集めた",
        "を掘り起こした",
        "に水分補給した",
        "を用意した",
        "を浄化した",
        "を踊った",
        "を刈った",
        "の見本を取った",
        "を確認した",
        "を強打した",
        "を伸ばした"

    };

    /// <summary>
    /// Source for adverb_18. Template 18 places it between "どれほど" and "。".
    /// </summary>
    string[] adverbs_18_Array =
    {
        "残念か",
        "確かか",
        "永久か",
        "愚かか",
        "本当か",
        "乾いているか",
        "激しいか",
        "薄いか",
        "強いか",
        "明白か",
        "遅いか",
        "厳格か",
        "大いなるものか",
        "主要なものか",
        "部分的か",
        "完全か",
        "露骨か",
        "徹底的か",
        "急速か",
        "無頓着か",
        "雑か",
        "幸いか",
        "繊細か",
        "間違っているか",
        "無駄か",
        "ひどいものか",
        "驚くようなものか",
        "わざとか",
        "完全か"
    };

    /// <summary>
    /// Entries have no leading particle. verb_NoT uses them in template 22, directly after
    /// preposition3.
    /// </summary>
    string[] verbs_tadou_nozyoshi =
    {
        "溶かす",
        "嘆く",
        "変える",
        "横切る",
        "浴びせる",
        "積み上げる",
        "奪う",
        "抜粋する",
        "後悔する",
        "調べる",
        "悩ます",
        "横領する",
        "縛る",
        "変形させる",
        "盗む",
        "攻撃する",
        "対処する",
        "密封する",
        "縛り上げる",
        "跳ね返す",
        "周回する",
        "運転する",
        "進ませる",
        "燃やす",
        "話す",
        "落とす",
        "教練する",
        "なる",
        "試す",
        "恣にする",
        "嘆き悲しませる",
        "撫でる",
        "褒める",
        "破壊する",
        "報復させる",
        "爆発させる",
        "騙す",
        "避ける",
        "明示する",
        "目撃する",
        "実現する",
        "抱擁する",
        "空中浮遊させる",
        "赦免する",
        "追放する",
        "改竄する",
        "操縦する",
        "考慮する",
        "与える",
        "忘れる",
        "思い出す",
        "近づく",
        "酷評する",
        "液体にする",
        "堕落させる",
        "歌う",
        "水和する",
        "冷やす",
        "救う",
        "揚げる",
        "押し出す",
        "強く願う",
        "妨げる",
        "掻き鳴らす",
        "被る",
        "織り目を出す",
        "台無しにする",
        "踊る",
        "打ち負かす",
        "浸す",
        "働かせる",
        "静める",
        "拘束する",
        "爆破する",
        "消化する",
        "振動させる",
        "転がす",
        "維持する",
        "集める",
        "掘り起こす",
        "水分補給する",
        "用意する",
        "浄化する",
        "踊る",
        "刈る",
        "見本を取る",
        "確認する",
        "強打する",
        "伸ばす"
    };

    string[] pronouns_no_Array =
    {
        "誰も",
        "誰も",
        "何も"
    };

    /// <summary>
    /// Entries carry a leading particle and end in a stem. They feed verb_T_MZ, which template 23
    /// follows with negative.
    /// </summary>
    string[] verbs_mizen_tadou =
    {
        "を溶かさ",
        "を嘆か",
        "を変え",
        "を横切ら",
        "を浴びせ",
        "を積み上げ",
        "を奪わ",
        "を抜粋し",
        "を後悔し",
        "を調べ",
        "を悩ませ",
        "を横領し",
        "を縛ら",
        "を変形させ",
        "を盗ま",
        "を攻撃し",
        "を対処し",
        "を密封し",
        "を縛り上げ",
        "を跳ね返さ",
        "を周回し",
        "を運転し",
        "を進ませ",
        "を燃やさ",
        "を話さ",
        "を落とさ",
        "を教練し",
        "になら",
        "を試さ",
        "を恣にし",
        "を嘆き悲しませ",
        "を撫で",
        "を褒め",
        "を破壊し",
        "に報復させ",
        "を爆発させ",
        "を騙さ",
        "を避け",
        "を明示し",
        "を目撃し",
        "を実現し",
        "を抱擁し",
        "を空中浮遊させ",
        "を赦免し",
        "を追放し",
        "を改竄し",
        "を操縦し",
        "を考慮し",
        "を与え",
        "を忘れ",
        "を思い出さ",
        "に近づ",
        "を酷評し",
        "を液体にし",
        "を堕落させ",
        "を歌わ",
        "を水和し",
        "を冷やさ",
        "を救わ",
        "を揚げ",
        "を押し出さ",
        "を強く願わ",
        "を妨げ",
        "を掻き鳴らさ",
        "を被ら",
        "に織り目を出さ",
        "を台無しにし",
        "を踊ら",
        "を打ち負かさ",
        "を浸さ",
        "を働かせ",
        "を静め",
        "を拘束し",
        "を爆破し",
        "を消化し",
        "を振動させ",
        "を転がさ",
        "を維持し",
        "を集め",
        "を掘り起こさ",
        "に水分補給し",
        "を用意し",
        "を浄化し",
        "を踊ら",
        "を刈ら",
        "の見本を取ら",
        "を確認し",
        "を強打し",
        "を伸ばさ"
    };

    /// <summary>
    /// Source for verb_SK, the word that opens template 20.
    /// </summary>
    string[] verbs_shinkou_Array =
    {
        "溶けている",
        "嘆いている",
        "変わっている",
        "横切っている",
        "浴びている",
        "積み上げている",
        "奪っている",
        "抜粋している",
        "後悔している",
        "調べている",
        "悩ませている",
        "横領している",
        "縛っている",
        "変形させている",
        "盗んでいる",
        "攻撃している",
        "対処している",
        "密封している",
        "縛り上げている",
        "跳ね返っている",
        "周回している",
        "運転している",
        "進んでいる",
        "燃えている",
        "話している",
        "落としている",
        "教練している",
        "相応しい",
        "試している",
        "恣にしている",
        "嘆き悲しんでいる",
        "撫でている",
        "褒めている",
        "破壊している",
        "報復している",
        "爆発している",
        "騙している",
        "避けている",
        "明示している",
        "目撃している",
        "実現している",
        "抱擁している",
        "空中浮遊している",
        "赦免している",
        "追放している",
        "改竄している",
        "操縦している",
        "考慮している",
        "与えている",
        "忘れている",
        "思い出している",
        "近づいている",
        "酷評している",
        "液体になっている",
        "堕落させている",
        "歌っている",
        "水和している",
        "冷やしている",
        "救っている",
        "揚げている",
        "押し出している",
        "強く願っている",
        "妨げている",
        "掻き鳴らしている",
        "苦しんでいる",
        "織り目を出している",
        "台無しにしている",
        "踊っている",
        "打ち負かしている",
        "浸かっている",
        "働いている",
        "静まっている",
        "拘束している",
        "爆破している",
        "消化している",
        "振動している",
        "転がっている",
        "維持している",
        "集まっている",
        "掘り起こしている",
        "水分補給している",
        "用意している",
        "浄化している",
        "踊っている",
        "刈っている",
        "見本を取っている",
        "確認している",
        "強打している",
        "伸ばしている"
    };


    // Update is called once per frame
    void Update()
    {

        // All generation is gated on this call. In other frames sentence and the stored variable
        // keep their previous values.
        if (LanvaNex.GetButtonDown("Dodge"))
        {
            // Must run before the template is built, because every template reads only the slot
            // fields that pickWords fills.
            pickWords();
            // The int overload of UnityEngine.Random.Range excludes the upper bound, so this
            // yields 1 to 23, matching the 23 branches below. Adding a template means raising 24
            // as well. Otherwise the new branch is never chosen.
            sentenceType = UnityEngine.Random.Range(1, 24);


            if (sentenceType == 1)
            {
                // Template 1 uses three determiner slots. When empty determiners are drawn, the
                // nouns and adjective stand alone, for example determiner2 empty gives "、" +
                // adjective + noun2.
                sentence = determiner + noun + preposition + "、" + determiner2 +adjective + noun2 + "は" + adverb + determiner3 + noun3 + verb_T1 + "。";
            }
            else if (sentenceType == 2)
            {
                sentence = determiner2 + adjective + noun2 + preposition + "、" + adverb + determiner + noun + verb_MI1 + "。";
            }
            else if (sentenceType == 3)
            {
                // The shortest verb-based template. It always ends with a negativesArray entry
                // attached to verb_MZ1.
                sentence = pronounI_You_They + "は" + noun + verb_MZ1 + negative + "。";
            }
            else if (sentenceType == 4)
            {
                sentence = determiner + noun + "は" + posPronoun +  "もので、" + conjunction + pronoun + "は" + determiner2 + adjective + noun2 + verb_T1 + "。";
            }
            else if (sentenceType == 5)
            {
                sentence = determiner + noun + verb_MI1 + "、" + determiner2 + noun2 + know_MH + "。";
            }
            else if (sentenceType == 6)
            {
                // pronounI_You_They appears twice, so both mentions always show the same pronoun.
                // This template ends with adjective rather than a verb.
                sentence = pronounI_You_They + "は、" + pronounI_You_They + "が" + noun3 + "を" + know + "ような、" + determiner + noun2 + preposition + verb + "時は、" + noun4 + preposition2 + adjective + "。";
            }
            else if (sentenceType == 7)
            {
                // verb_MI1 and verb_MI2 are drawn separately, so the two clauses usually use
                // different verbs.
                sentence = determiner + noun + verb_MI1 + "、そして" + adverb + noun2 + verb_MI2 + "。";
            }
            else if (sentenceType == 8)
            {
                sentence = noun3 + verb_MI1 + "、" + noun2 + preposition + "──" + determiner + noun + preposition2 + "。";
            }
            else if (sentenceType == 9)
            {
                sentence = adverb  + "、"+ conjunction + adverb2   + "、" + determiner + adjective + noun + verb_MI1 + "。";
            }
            else if (sentenceType == 10)
            {
                // Both clauses use the same noun slot, so the one noun appears twice with two
                // different verbs and adverbs.
                sentence = adverb  + noun + verb_MI1 + "、そして" + adverb2  + noun + verb_MI2 + "。";
            }
            else if (sentenceType == 11)
            {
                // Uses posPronoun with a fixed "ものだ。" ending, so no verb slot is involved.
                sentence = determiner + noun + "は" +adverb + "……" + posPronoun + "ものだ。";
            }
            else if (sentenceType == 12)
            {
                // The only template that uses verb_NoMI. preposition2 supplies the particle that
                // verb form lacks.
                sentence = determiner + adjective + noun + preposition + "、" + determiner2 + adjective2 + noun2  + preposition2 +  verb_NoMI + "。";
            }
            else if (sentenceType == 13)
            {
                // Four distinct noun slots and three determiner slots appear here. Any of the
                // determiners may be empty.
                sentence = determiner + noun3 + preposition + "、"+ determiner2 +noun4  + "の" + noun + "が" + determiner3 + noun2 + verb_T1 + "。";
            }
            else if (sentenceType == 14)
            {
                // Made only of noun slots and one adjective. With specialNouns set, all three
                // nouns come from that list.
                sentence = noun + "。" + noun2 + "。" + determiner + adjective + noun3 + "。";
            }
            else if (sentenceType == 15)
            {
                // Two independently drawn dictionary-form verbs joined by conjunction. The verbs
                // may turn out the same.
                sentence = pronounI_You_They + "は" + verb +  "、" + conjunction + verb2 + "。";
            }
            else if (sentenceType == 16)
            {
                // determiner is used twice, so both places show the same word or are both empty.
                sentence = determiner + noun + preposition + "、" + determiner2 + noun3 + "は" + adverb + determiner + noun2 + verb_T1 + "。";
            }
            else if (sentenceType == 17)
            {
                // The only template that uses notNever.
                sentence = pronounI_You_They + "が" + determiner + adjective + noun + "を" + know + "ことは、" + determiner2 + adjective2 + noun2 + notNever + "。";
            }
            else if (sentenceType == 18)
            {
                // One of two templates that append endingAddOn. The tail follows the closing "。",
                // so the output holds two sentences.
                sentence = determiner + noun + "が" + determiner2 + noun2 + verb_R18_20 + "ことが、どれほど" + adverb_18 + "。" + endingAddOn;
            }
            else if (sentenceType == 19)
            {
                // Ends with "、" + endingAddOn instead of "。", so the tail completes the sentence.
                sentence = noun + "は" + determiner + noun2 + verb_MZ1 + negative + "、" + endingAddOn;
            }
            else if (sentenceType == 20)
            {
                // The longest template. verb_SK leads, verb_R18_20 is followed by "り", and it
                // closes on a noun with no final "。".
                sentence = verb_SK + determiner + noun4 + verb_R18_20 + "り、" + conjunction + adverb + determiner2 + noun3 + "の" + noun2 + verb_T1 + "ための、" + determiner + noun + "。";
            }
            else if (sentenceType == 21)
            {
                // Starts directly with adverb and ends with preposition, not a verb.
                sentence = adverb + noun3 + "は、" + determiner + noun + verb_T1 + "、" + determiner2 + adjective + noun2 + preposition + "。";
            }
            else if (sentenceType == 22)
            {
                // Two sentences that share noun2. preposition3 appears only here, paired with
                // verb_NoT.
                sentence = determiner + noun + "は" + noun2 + preposition3 + verb_NoT + "。" + noun2 + "は" + adverb + adjective + "、そして" + determiner2 + noun3 + preposition + "。";
            }
            else if (sentenceType == 23)
            {
                // Same opening as template 4, but the clause ends in verb_T_MZ plus a
                // negativesArray entry.
                sentence = determiner + noun + "は" + posPronoun + "もので、" + conjunction + pronoun + "の、" + determiner2 + adjective + noun2 + verb_T_MZ + negative + "。";
            }



            // Capitalize the first letter.
            sentenceCapitalized = char.ToUpper(sentence[0]).ToString() + sentence.Substring(1);


            // Store the random sentence in the game variable.
            ORK.Game.Variables.Set("DialogueSentence", sentenceCapitalized);
        }
    }

    /// <summary>
    /// Refills every slot field on each call, including slots the chosen template will not read.
    /// Each array draw uses Range(0, Length) with an exclusive maximum, so the index is always
    /// valid for a non-empty array.
    /// </summary>
    void pickWords()
    {
        // Drawn every time, though only templates 18 and 19 read it.
        endingAddOn = endingAddOnArray[UnityEngine.Random.Range(0, endingAddOnArray.Length)];

        // The three know fields use independent indices, so they need not refer to the same verb.
        know = knowArray[UnityEngine.Random.Range(0, knowArray.Length)];
        know_M = know_mizen_Array[UnityEngine.Random.Range(0, know_mizen_Array.Length)];
        know_MH = know_meireihitei_Array[UnityEngine.Random.Range(0, know_meireihitei_Array.Length)];

        // An empty specialNouns selects the built-in nouns with random prefixes. Any other length
        // switches all four noun slots to the custom list.
        if (specialNouns.Length == 0)
        {
            // For example, a roll of 3 is less than 5, so the noun gets a prefix. A roll of 5 or
            // more yields the plain noun.
            prefixRandomRoll = UnityEngine.Random.Range(0, 100);
            if (prefixRandomRoll < prefixProbability)
            {
                // The prefix and the noun come from separate random indices and are joined with no
                // separator.
                noun = prefixArray[UnityEngine.Random.Range(0, prefixArray.Length)] + nounsArray[UnityEngine.Random.Range(0, nounsArray.Length)];
            }

            else
            {
                noun = nounsArray[UnityEngine.Random.Range(0, nounsArray.Length)];
            }

            // Each noun slot gets its own fresh roll, so prefixes on different nouns are
            // independent, each at the same 5% chance.
            prefixRandomRoll = UnityEngine.Random.Range(0, 100);
            if (prefixRandomRoll < prefixProbability)
            {
                noun2 = prefixArray[UnityEngine.Random.Range(0, prefixArray.Length)] + nounsArray[UnityEngine.Random.Range(0, nounsArray.Length)];
            }

            else
            {
                noun2 = nounsArray[UnityEngine.Random.Range(0, nounsArray.Length)];
            }

            prefixRandomRoll = UnityEngine.Random.Range(0, 100);
            if (prefixRandomRoll < prefixProbability)
            {
                noun3 = prefixArray[UnityEngine.Random.Range(0, prefixArray.Length)] + nounsArray[UnityEngine.Random.Range(0, nounsArray.Length)];
            }

            else
            {
                noun3 = nounsArray[UnityEngine.Random.Range(0, nounsArray.Length)];
            }
            prefixRandomRoll = UnityEngine.Random.Range(0, 100);
            if (prefixRandomRoll < prefixProbability)
            {
                noun4 = prefixArray[UnityEngine.Random.Range(0, prefixArray.Length)] + nounsArray[UnityEngine.Random.Range(0, nounsArray.Length)];
            }

            else
            {
                noun4 = nounsArray[UnityEngine.Random.Range(0, nounsArray.Length)];
            }
        }
        else
        {
            // Custom nouns never receive prefixes. The four draws are independent, so repeats are
            // possible, and with a single entry all four slots hold it.
            noun = specialNouns[UnityEngine.Random.Range(0, specialNouns.Length)];
            noun2 = specialNouns[UnityEngine.Random.Range(0, specialNouns.Length)];
            noun3 = specialNouns[UnityEngine.Random.Range(0, specialNouns.Length)];
            noun4 = specialNouns[UnityEngine.Random.Range(0, specialNouns.Length)];
        }


        // Each verb slot draws its own index, so no two verb slots are tied to the same verb.
        verb = verbs_syuushi_Array[UnityEngine.Random.Range(0, verbs_syuushi_Array.Length)];
        verb2 = verbs_syuushi_Array[UnityEngine.Random.Range(0, verbs_syuushi_Array.Length)];
        verb3 = verbs_syuushi_Array[UnityEngine.Random.Range(0, verbs_syuushi_Array.Length)];
        verb_R18_20 = verbs_renyou_18_20_Array[UnityEngine.Random.Range(0, verbs_renyou_18_20_Array.Length)];
        verb_MZ1 = verbs_mizen_Array[UnityEngine.Random.Range(0, verbs_mizen_Array.Length)];
        verb_MZ2 = verbs_mizen_Array[UnityEngine.Random.Range(0, verbs_mizen_Array.Length)];
        verb_MI1 = verbs_meirei_Array[UnityEngine.Random.Range(0, verbs_meirei_Array.Length)];
        verb_MI2 = verbs_meirei_Array[UnityEngine.Random.Range(0, verbs_meirei_Array.Length)];
        verb_T1 = verbs_tadou[ UnityEngine.Random.Range(0, verbs_tadou.Length)];
        verb_T2 = verbs_tadou[UnityEngine.Random.Range(0, verbs_tadou.Length)];
        verb_NoMI = verbs_meirei_nozyoshi_Array[UnityEngine.Random.Range(0, verbs_meirei_nozyoshi_Array.Length)];
        verb_NoT = verbs_tadou_nozyoshi[UnityEngine.Random.Range(0, verbs_tadou_nozyoshi.Length)];
        verb_T_MZ = verbs_mizen_tadou[UnityEngine.Random.Range(0, verbs_mizen_tadou.Length)];
        verb_SK = verbs_shinkou_Array[UnityEngine.Random.Range(0, verbs_shinkou_Array.Length)];


        // Values 1 to 24 (24 of 25) take a plain adjective. Only 0 builds the noun-plus-suffix
        // form.
        adjectiveRandomNumber = UnityEngine.Random.Range(0, 25);
        if (adjectiveRandomNumber >= 1)
        {
            adjective = adjectivesArray[UnityEngine.Random.Range(0, adjectivesArray.Length)];
        }
        else
        {
            // Always uses nounsArray, even when specialNouns is set. No prefix roll applies here.
            suffixedAdjective = nounsArray[UnityEngine.Random.Range(0, nounsArray.Length)] + suffixArrayNounToAdjective[UnityEngine.Random.Range(0, suffixArrayNounToAdjective.Length)];
            adjective = suffixedAdjective;
        }

        // A second, independent roll, so adjective2 can be suffixed while adjective is not, or the
        // reverse.
        adjectiveRandomNumber = UnityEngine.Random.Range(0, 25);
        if (adjectiveRandomNumber >= 1)
        {
            adjective2 = adjectivesArray[UnityEngine.Random.Range(0, adjectivesArray.Length)];
        }
        else
        {
            suffixedAdjective = nounsArray[UnityEngine.Random.Range(0, nounsArray.Length)] + suffixArrayNounToAdjective[UnityEngine.Random.Range(0, suffixArrayNounToAdjective.Length)];
            adjective2 = suffixedAdjective;
        }

        // Three separate draws from one list, so the same particle phrase can fill more than one
        // slot.
        preposition = prepositionsArray[UnityEngine.Random.Range(0, prepositionsArray.Length)];
        preposition2 = prepositionsArray[UnityEngine.Random.Range(0, prepositionsArray.Length)];
        preposition3 = prepositionsArray[UnityEngine.Random.Range(0, prepositionsArray.Length)];
        conjunction = conjunctionsArray[UnityEngine.Random.Range(0, conjunctionsArray.Length)];
        adverb = adverbsArray[UnityEngine.Random.Range(0, adverbsArray.Length)];
        adverb2 = adverbsArray[UnityEngine.Random.Range(0, adverbsArray.Length)];
        adverb_18 = adverbs_18_Array[UnityEngine.Random.Range(0, adverbs_18_Array.Length)];
        // With 9 of 18 entries empty, each determiner slot has a 50% chance of adding nothing.
        determiner = determinersArray[UnityEngine.Random.Range(0, determinersArray.Length)];
        determiner2 = determinersArray[UnityEngine.Random.Range(0, determinersArray.Length)];
        determiner3 = determinersArray[UnityEngine.Random.Range(0, determinersArray.Length)];
        // Independent draws from three pronoun lists. pronoun leans toward 誰か because of its
        // repeated entries.
        pronoun = pronounsArray[UnityEngine.Random.Range(0, pronounsArray.Length)];
        pronoun_No = pronouns_no_Array[UnityEngine.Random.Range(0, pronouns_no_Array.Length)];
        pronounI_You_They = pronounsI_You_TheyArray[UnityEngine.Random.Range(0, pronounsI_You_TheyArray.Length)];
        posPronoun = possessivePronounsArray[UnityEngine.Random.Range(0, possessivePronounsArray.Length)];
        // negative and notNever are drawn separately. They are never both read in one template.
        negative = negativesArray[UnityEngine.Random.Range(0, negativesArray.Length)];
        notNever = notNeverArray[UnityEngine.Random.Range(0, notNeverArray.Length)];

    }
}
