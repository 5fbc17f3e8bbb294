/*
 * Supplies two fixed lists of breed names, one for cats and one for dogs. Each list is built entry
 * by entry from string literals in the code. The class holds no fields and keeps no state between
 * calls. Each call builds and returns a new list, so the two methods can be called in any order
 * and as often as needed. Nothing reads breeds from storage: adding, renaming or removing a breed
 * means editing a literal here.
 */
using System.Collections.Generic;

namespace VetDesktop.crm.utils
{
    /// <summary>
    /// Has no access modifier, so it is internal to its assembly. Both members are static and the
    /// class is never instantiated in this code.
    /// </summary>
    class BreedUtils
    {
        /// <summary>
        /// Takes no input and cannot fail for any argument. Builds a list of 96 cat breed names by
        /// appending literals one after another, so the result keeps exactly the order written
        /// below.
        /// </summary>
        public static List<string> GetCatBreeds()
        {
            // A new list is allocated on every call. A caller that sorts, filters or appends to
            // its copy does not change what the next caller gets.
            var result = new List<string>();

            // Names use mixed case and may carry alternative names or notes in parentheses. A
            // caller comparing against user input must match the whole literal, parentheses
            // included, unless it normalises both sides first.
            result.Add("Американский бобтейл длинношерстный");
            result.Add("Американский бобтейл короткошерстный");
            result.Add("Абиссинская");
            result.Add("Американская короткошерстная колор-пойнт");
            result.Add("Американская короткошерстная");
            result.Add("Американская жесткошерстная");
            result.Add("Балинезийская (балинез)");
            result.Add("Бенгальская короткошерстная (бенгал)");
            result.Add("Бурмилла");
            result.Add("Бомбей");
            result.Add("Британская короткошерстная");
            // This entry carries extra text after the parentheses, so it is one of the longer
            // strings in the list. A display that truncates by width would cut it first.
            result.Add("Бразильская короткошерстная (WCF) /Бразилия/");
            result.Add("Бурмезская короткошерстная (бурма)");
            // The order here is not alphabetical: this name follows the entries above rather than
            // sorting among them. Callers that need sorted output must sort the returned list
            // themselves.
            result.Add("Цейлон");
            result.Add("Шартрез, картезианская (картойзер)");
            result.Add("Корниш-рекс");
            result.Add("Калифорнийская спенглед (сияющая)");
            result.Add("Американский кёл длинношерстный");
            result.Add("Американский кёл короткошерстный");
            result.Add("Кимрик (длинношерстный манкс)");
            result.Add("Девон-рекс");
            result.Add("Донской сфинкс (Русская бесшерстная)");
            result.Add("Европейская короткошерстная");
            result.Add("Экзотическая короткошерстная (короткошерстный перс)");
            result.Add("Герман-рекс (немецкий рекс)");
            result.Add("Гавана браун");
            result.Add("Яванская (яванез)");
            result.Add("Японский бобтейл длинношерстный");
            result.Add("Японский бобтейл короткошерстный");
            result.Add("Карельский бобтейл полудлинношерстный");
            result.Add("Карельский бобтейл короткошерстный");
            result.Add("Курильский бобтейл полудлинношерстный");
            result.Add("Курильский бобтейл короткошерстный");
            result.Add("Корат");
            result.Add("Лаперм длинношерстная");
            result.Add("Лаперм короткошерстная");
            result.Add("Мэнская безхвостая (манкс)");
            result.Add("Египетский мау");
            result.Add("Мэйн-кун");
            result.Add("Манчкин длинношерстный");
            result.Add("Манчкин короткошерстный");
            result.Add("Споттед мист (Австралийская мист)");
            result.Add("Нибелунг");
            result.Add("Норвежская лесная");
            result.Add("Охос Азулес");
            result.Add("Оцикет");
            result.Add("Ориентальная короткошерстная");
            result.Add("Петерболд");
            result.Add("Персидская");
            result.Add("Пиксибоб длинношерстный");
            result.Add("Пиксибоб короткошерстный");
            result.Add("Рэгдолл");
            result.Add("Русская голубая");
            result.Add("Священная бирма");
            result.Add("Скоттиш фолд длинношерстный");
            result.Add("Скоттиш фолд короткошерстный");
            result.Add("Скоттиш страйт");
            result.Add("Сиамская короткошерстная");
            result.Add("Сибирская (и Невская Маскарадная)");
            result.Add("Сингапура");
            result.Add("Сноу-шу");
            result.Add("Соукок");
            result.Add("Сомали (Абиссинская полудлинношерстная)");
            result.Add("Канадский сфинкс");
            result.Add("Селкирк-рекс длинношерстный");
            result.Add("Селкирк-рекс короткошерстный");
            result.Add("Тайский бобтейл");
            result.Add("Тайская короткошерстная");
            result.Add("Тиффани");
            result.Add("Тонкинская короткошерстная");
            result.Add("Турецкая ангора");
            result.Add("Турецкий ван");
            // This generic entry sits in the middle of the list rather than at either end. A user
            // picking from an unsorted list would need to scroll to reach it.
            result.Add("Домашняя кошка");
            // From here the names run from the start of the alphabet again. The list is two runs
            // appended one after the other, not one sorted sequence.
            result.Add("Алтайская голубоглазая");
            result.Add("Анатоли (короткошерстный Турецкий ван)");
            result.Add("Бонбордино, корниш-фолд");
            result.Add("Бристоль");
            result.Add("Богемский рекс");
            result.Add("Канаани");
            result.Add("Шаузи");
            result.Add("Хемингуэй кэт");
            result.Add("Хайланд линкс (Горная рысь)");
            result.Add("Джангл кёл");
            result.Add("Джангл линкс (Рысь джунглей)");
            result.Add("Пуделькэт");
            result.Add("Рагамаффин");
            result.Add("Русская белая, черная");
            result.Add("Сафари");
            result.Add("Саванна");
            result.Add("Серенгети");
            result.Add("Тиффани-Шантилли");
            result.Add("Той-боб");
            result.Add("Уральский рекс полудлинношерстный");
            result.Add("Уральский рекс короткошерстный");
            result.Add("Уссури");
            // Last cat entry. The method adds nothing after this line, and nothing removes
            // duplicates or checks the list.
            result.Add("Йорк шоколад"); 

            // Returns the filled list to the caller, who owns it from here on.
            return result;
        }

        /// <summary>
        /// Builds and returns a list of 230 dog breed names in the order written. It shares no data
        /// with the cat method, and like that method it allocates a fresh list on every call.
        /// </summary>
        public static List<string> GetDogBreeds()
        {
            // A fresh list per call, as in the cat method. Changes one caller makes to its copy
            // are never seen by another caller.
            var result = new List<string>();

            // Names here are uppercase, except for some lowercase qualifiers such as size or
            // variety words. Almost every entry ends in a single letter in parentheses. Nothing in
            // this class parses or checks that suffix, so it is simply part of the displayed
            // string.
            result.Add("АВСТРАЛИЙСКАЯ ОВЧАРКА (с)");
            result.Add("АВСТРАЛИЙСКИЙ КЕЛПИ (с)");
            result.Add("АВСТРАЛИЙСКИЙ ХИЛЕР (с)");
            result.Add("БЕЛАЯ ШВЕЙЦАРСКАЯ ОВЧАРКА (к)");
            result.Add("БЕЛЬГИЙСКАЯ ОВЧАРКА (по разновидностям) (к)");
            result.Add("БОРДЕР КОЛЛИ (с)");
            result.Add("БОРОДАТАЯ КОЛЛИ (с)");
            result.Add("БОСЕРОН (к)");
            result.Add("БРИАР (к)");
            result.Add("ВЕЛЬШ КОРГИ КАРДИГАН (с)");
            result.Add("ВЕЛЬШ КОРГИ ПЕМБРОК (с)");
            result.Add("ВОСТОЧНО-ЕВРОПЕЙСКАЯ ОВЧАРКА (к)");
            result.Add("КОЛЛИ ДЛИННОШЕРСТНЫЙ (к)");
            result.Add("КОЛЛИ КОРОТКОШЕРСТНЫЙ (к)");
            result.Add("КОМОНДОР (к)");
            result.Add("КУВАС (к)");
            result.Add("МАРЕММО-АБРУЦКАЯ ОВЧАРКА (к)");
            result.Add("МУДИ (с)");
            result.Add("НЕМЕЦКАЯ ОВЧАРКА (к)");
            result.Add("ПИРЕНЕЙСКАЯ ОВЧАРКА (к)");
            result.Add("ПОЛЬСКАЯ НИЗИННАЯ ОВЧАРКА (к)");
            result.Add("ПОЛЬСКАЯ ПОДГАЛЯНСКАЯ ОВЧАРКА (с)");
            result.Add("ПУЛИ (с)");
            result.Add("ПУМИ (с)");
            result.Add("СЛОВАЦКИЙ ЧУВАЧ (к)");
            result.Add("СТАРОАНГЛИЙСКАЯ ОВЧАРКА (бобтейл) (к)");
            result.Add("СХИПЕРКЕ (м)");
            result.Add("ФЛАНДРСКИЙ БУВЬЕ (к)");
            result.Add("ЧЕХОСЛОВАЦКАЯ ВОЛЧЬЯ СОБАКА (к)");
            result.Add("ШЕЛТИ (м)");
            result.Add("ЮЖНОРУССКАЯ ОВЧАРКА (к)");
            // The alphabetical run restarts here. It restarts again further down, so the list is a
            // series of separately ordered runs appended in sequence.
            result.Add("АМЕРИКАНСКИЙ БУЛЬДОГ (к)");
            result.Add("АПЕНЦЕЛЛЕР ЗЕННЕНХУНД (с)");
            result.Add("АРГЕНТИНСКИЙ ДОГ (к)");
            result.Add("АФФЕНПИНЧЕР (м)");
            result.Add("БЕРНСКИЙ ЗЕННЕНХУНД (к)");
            result.Add("БОЛЬШОЙ ШВЕЙЦАРСКИЙ ЗЕННЕНХУНД (к)");
            result.Add("БОРДОСКИЙ ДОГ (к)");
            result.Add("БРАЗИЛЬСКИЙ ФИЛА (к)");
            result.Add("БУЛЬДОГ (с)");
            result.Add("БУЛЬМАСТИФ (к)");
            result.Add("БУРБУЛЬ (к)");
            result.Add("БУРЯТ-МОНГОЛЬСКАЯ СОБАКА (к)");
            result.Add("ДАТСКИЙ БРОХОЛЬМЕР (к)");
            result.Add("ДОБЕРМАН (к)");
            result.Add("ИСПАНСКИЙ МАСТИФ (г)");
            result.Add("ИТАЛЬЯНСКИЙ КАНЕ КОРСО (к)");
            result.Add("КА ДЕ БО (с)");
            result.Add("КАВКАЗСКАЯ ОВЧАКА (к)");
            result.Add("КАНАРСКИЙ ДОГ (к)");
            result.Add("ЛАНДЗИР (к)");
            result.Add("ЛЕОНБЕРГЕР (к)");
            result.Add("МАСТИФ (г)");
            result.Add("МОСКОВСКАЯ СТОРОЖЕВАЯ (к)");
            result.Add("НЕАПОЛИТАНСКИЙ МАСТИФ (к)");
            result.Add("НЕМЕЦКИЙ БОКСЕР (к)");
            result.Add("НЕМЕЦКИЙ ДОГ (г)");
            result.Add("НЬЮФАУНДЛЕНД (к)");
            result.Add("ПИНЧЕР (с)");
            result.Add("ПИРЕНЕЙСКАЯ ГОРНАЯ СОБАКА (к) ");
            result.Add("ПИРЕНЕЙСКИЙ МАСТИФ (к)");
            result.Add("РИЗЕНШНАУЦЕР (к)");
            result.Add("РОТВЕЙЛЕР (к)");
            result.Add("РУССКИЙ ЧЕРНЫЙ ТЕРЬЕР (к)");
            result.Add("СЕНБЕРНАР (г)");
            result.Add("СРЕДНЕАЗИАТСКАЯ ОВЧАРКА (к)");
            result.Add("ТИБЕТСКИЙ МАСТИФ (к)");
            result.Add("ТОСА (к)");
            result.Add("ХОВАВАРТ (к)");
            result.Add("ЦВЕРГПИНЧЕР (м)");
            result.Add("ЦВЕРГШНАУЦЕР (м)");
            result.Add("ШАР ПЕЙ (с)");
            result.Add("ШНАУЦЕР (с)");
            result.Add("ЭНТЛЕБУХЕР ЗЕННЕНХУНД (с)");
            // Another run begins here, with names again starting from the top of the alphabet.
            // Entries are not merged into one sorted order.
            result.Add("АВСТРАЛИЙСКИЙ ТЕРЬЕР (м)");
            result.Add("АВСТРАЛИЙСКИЙ ШЕЛКОВИСТЫЙ ТЕРЬЕР (м)");
            result.Add("АМЕРИКАНСКИЙ СТАФФОРДШИРСКИЙ ТЕРЬЕР (с)");
            result.Add("БЕДЛИНГТОН ТЕРЬЕР (с)");
            result.Add("БОРДЕР ТЕРЬЕР (с)");
            result.Add("БУЛЬТЕРЬЕР (с)");
            result.Add("ВЕЛЬШ ТЕРЬЕР (с)");
            result.Add("ВЕСТ ХАЙЛЕНД ВАЙТ ТЕРЬЕР (с)");
            result.Add("ДЕНДИ ДИНМОНТ ТЕРЬЕР (с)");
            result.Add("ДЖЕК РАССЕЛ ТЕРЬЕР (м)");
            result.Add("ИРЛАНДСКИЙ ГЛЕН ОФ ИМАЛ ТЕРЬЕР (с)");
            result.Add("ИРЛАНДСКИЙ МЯГКОШЕРСТНЫЙ ПШЕНИЧНЫЙ ТЕРЬЕР (с)");
            result.Add("ИРЛАНДСКИЙ ТЕРЬЕР (с)");
            result.Add("ЙОРКШИРСКИЙ ТЕРЬЕР (м)");
            result.Add("КЕРН ТЕРЬЕР (с)");
            result.Add("КЕРРИ БЛЮ ТЕРЬЕР (с)");
            result.Add("ЛЕЙКЛЕНД ТЕРЬЕР (с)");
            result.Add("МАНЧЕСТЕР ТЕРЬЕР (м)");
            result.Add("НЕМЕЦКИЙ ЯГДТЕРЬЕР (с)");
            result.Add("НОРВИЧ ТЕРЬЕР (м)");
            result.Add("НОРФОЛК ТЕРЬЕР (м)");
            result.Add("ПАРСОН РАССЕЛ ТЕРЬЕР (м)");
            result.Add("СИЛИХЕМ ТЕРЬЕР (с)");
            result.Add("СКАЙ ТЕРЬЕР (с)");
            result.Add("СКОТЧ ТЕРЬЕР (с)");
            result.Add("СТАФФОРДШИРСКИЙ БУЛЬТЕРЬЕР (с)");
            result.Add("ФОКСТЕРЬЕР ГЛАДКОШЕРСТНЫЙ (с)");
            result.Add("ФОКСТЕРЬЕР ЖЕСТКОШЕРСТНЫЙ (с)");
            result.Add("ЧЕШСКИЙ ТЕРЬЕР (м)");
            result.Add("ЭРДЕЛЬТЕРЬЕР (к)");
            // Three variants of one breed follow as separate entries, told apart by the word after
            // the name and by the suffix letter.
            result.Add("ТАКСА СТАНДАРТНАЯ (с)");
            result.Add("ТАКСА МИНИАТЮРНАЯ (м)");
            result.Add("ТАКСА КРОЛИЧЬЯ (м)");
            result.Add("АКИТА (к)");
            result.Add("АЛЯСКИНСКИЙ МАЛАМУТ (к)");
            result.Add("АМЕРИКАНСКАЯ АКИТА (к)");
            result.Add("БАСЕНДЖИ (с)");
            result.Add("ВОЛЬПИНО ИТАЛЬЯНО (м)");
            result.Add("ВОСТОЧНО-СИБИРСКАЯ ЛАЙКА (с)");
            result.Add("ЗАПАДНО-СИБИРСКАЯ ЛАЙКА (с)");
            result.Add("МЕКСИКАНСКАЯ ГОЛАЯ СОБАКА миниатюрная (м)");
            result.Add("МЕКСИКАНСКАЯ ГОЛАЯ СОБАКА средняя (с)");
            result.Add("МЕКСИКАНСКАЯ ГОЛАЯ СОБАКА стандартная (к)");
            // Variants of one breed are listed as separate strings with a lowercase qualifier
            // between the name and the suffix. A search for the bare breed name as a prefix
            // returns all five of them.
            result.Add("НЕМЕЦКИЙ ШПИЦ большой (с)");
            result.Add("НЕМЕЦКИЙ ШПИЦ вольфшпиц (с) ");
            result.Add("НЕМЕЦКИЙ ШПИЦ малый (м)");
            result.Add("НЕМЕЦКИЙ ШПИЦ миниатюрный (м)");
            result.Add("НЕМЕЦКИЙ ШПИЦ средний (м)");
            result.Add("НОРВЕЖСКИЙ СЕРЫЙ ЭЛЬКХУНД (к)");
            result.Add("НОРВЕЖСКИЙ ЧЕРНЫЙ ЭЛЬКХУНД (с)");
            result.Add("ОЛЕНЕГОННЫЙ ШПИЦ (с)");
            result.Add("ПЕРУАНСКАЯ ГОЛАЯ СОБАКА (с)");
            result.Add("ПОДЕНКО ИБИЦЕНКО (с)");
            result.Add("РУССКО ЕВРОПЕЙСКАЯ ЛАЙКА (с)");
            result.Add("САМОЕДСКАЯ СОБАКА (с)");
            result.Add("СИБА (с)");
            result.Add("СИБИРСКИЙ ХАСКИ (с)");
            result.Add("ТАЙСКИЙ РИДЖБЕК (с)");
            result.Add("ФАРАОНОВА СОБАКА (с)");
            // The same breed name appears again further down with a different suffix letter.
            // Because the full strings differ, both are kept as separate entries. A lookup by the
            // name without the suffix finds two matches.
            result.Add("ФИНСКИЙ ЛАУФХУНД (с)");
            result.Add("ФИНСКИЙ ШПИЦ (с)");
            result.Add("ХАНААНСКАЯ СОБАКА (с)");
            result.Add("ЧАУ ЧАУ (с)");
            result.Add("ЧИРНЕКО ДЕЛЬ ЭТНА (с)");
            result.Add("ЧУКОТСКАЯ ЕЗДОВАЯ (с)");
            result.Add("ЯКУТСКАЯ ЛАЙКА (с)");
            result.Add("ЯПОНСКИЙ ШПИЦ (с)");
            // A new run starts here. Together with the runs at the following restart points, the
            // dog list is a series of blocks, each roughly alphabetical within itself.
            result.Add("АНГЛО-РУССКАЯ ГОНЧАЯ (к)");
            result.Add("БАВАРСКАЯ ГОРНАЯ ГОНЧАЯ (с)");
            result.Add("БАССЕТ ХАУНД (с)");
            result.Add("БИГЛЬ (с)");
            result.Add("БЛАДХАУНД (к)");
            result.Add("ДАЛМАТИН (с)");
            result.Add("ЛИТОВСКАЯ ГОНЧАЯ (с)");
            result.Add("МАЛЫЙ ВАНДЕЙСКИЙ БАССЕТ-ГРИФФОН (с)");
            result.Add("РОДЕЗИЙСКИЙ РИДЖБЕК (к)");
            result.Add("РУССКАЯ ГОНЧАЯ (к)");
            result.Add("ФИНСКИЙ ЛАУФХУНД (к)");
            result.Add("ЭСТОНСКАЯ ГОНЧАЯ (с)");
            result.Add("АНГЛИЙСКИЙ ПОЙНТЕР (к)");
            result.Add("АНГЛИЙСКИЙ СЕТТЕР (к)");
            result.Add("БРЕТОНСКИЙ ЭПАНЬОЛ (с)");
            result.Add("ВЕЙМАРАНЕР (к)");
            result.Add("ВЕНГЕРСКАЯ ЖЕСТКОШЕРСТНАЯ ЛЕГАВАЯ (к)");
            result.Add("ВЕНГЕРСКАЯ КОРОТКОШЕРСТНАЯ ЛЕГАВАЯ (к)");
            result.Add("ИРЛАНДСКИЙ КРАСНЫЙ СЕТТЕР (к)");
            result.Add("ИТАЛЬЯНСКИЙ БРАКК (к)");
            result.Add("НЕМЕЦКИЙ ДРАТХААР (к)");
            result.Add("НЕМЕЦКИЙ КУРЦХААР (к)");
            result.Add("СЕТТЕР ГОРДОН (к)");
            result.Add("ФРАНЦУЗСКИЙ БРАКК гасконский (к)");
            result.Add("ФРАНЦУЗСКИЙ БРАКК пиренейский (к)");
            result.Add("АМЕРИКАНСКИЙ КОКЕР СПАНИЕЛЬ (с)");
            result.Add("АНГЛИЙСКИЙ КОКЕР СПАНИЕЛЬ (с)");
            result.Add("АНГЛИЙСКИЙ СПРИНГЕР СПАНИЕЛЬ (с)");
            result.Add("ВАХТЕЛЬХУНД (с)");
            result.Add("ЗОЛОТИСТЫЙ РЕТРИВЕР (к)");
            result.Add("КЛАМБЕР СПАНИЕЛЬ (с)");
            result.Add("КУРЧАВОШЕРСТНЫЙ РЕТРИВЕР (к)");
            result.Add("ЛАБРАДОР РЕТРИВЕР (к)");
            result.Add("НОВОШОТЛАНДСКИЙ РЕТРИВЕР (с)");
            result.Add("ПОРТУГАЛЬСКАЯ ВОДНАЯ СОБАКА (с)");
            result.Add("ПРЯМОШЕРСТНЫЙ РЕТРИВЕР (к)");
            result.Add("РУССКИЙ ОХОТНИЧИЙ СПАНИЕЛЬ (с) ");
            result.Add("СУССЕКС СПАНИЕЛЬ (с)");
            result.Add("ФИЛД СПАНИЕЛЬ (с)");
            result.Add("ЧЕСАПИК БЭЙ РЕТРИВЕР (с)");
            result.Add("АМЕРИКАНСКИЙ ТОЙ ФОКС (м)");
            result.Add("АНГЛИЙСКИЙ ТОЙ ТЕРЬЕР (м)");
            result.Add("БЕЛЬГИЙСКИЙ ГРИФФОН (м)");
            result.Add("БИВЕР (м)");
            result.Add("БИШОН ФРИЗЕ (м)");
            result.Add("БИШОН ХАВАНЕС (м)");
            result.Add("БОЛОНЕЗ (м)");
            result.Add("БОСТОН ТЕРЬЕР (м)");
            result.Add("БРЮССЕЛЬСКИЙ ГРИФФОН (м)");
            result.Add("КАВАЛЕР КИНГ ЧАРЛЬЗ СПАНИЕЛЬ (м)");
            result.Add("КИНГ ЧАРЛЬЗ СПАНИЕЛЬ (м)");
            result.Add("КИТАЙСКАЯ ХОХЛАТАЯ СОБАКА (м)");
            result.Add("КОНТИНЕНТАЛЬНЫЙ ТОЙ СПАНИЕЛЬ (ПАПИЙОН, ФАЛЕН) (м)");
            result.Add("КОТОН ДЕ ТУЛЕАР (м)");
            result.Add("ЛХАССКИЙ АПСО (с)");
            result.Add("МАЛАЯ ЛЬВИННАЯ СОБАКА (м)");
            result.Add("МАЛЫЙ БРАБАНСОН (м)");
            result.Add("МАЛЬТЕЗЕ (м)");
            result.Add("МОПС (м)");
            result.Add("ПЕКИНЕС (м)");
            result.Add("ПРАЖСКИЙ КРЫСАРИК (м)");
            // Poodle sizes are four separate entries. Each one pairs a lowercase qualifier with
            // its own suffix letter.
            result.Add("ПУДЕЛЬ большой (к)");
            result.Add("ПУДЕЛЬ малый (с)");
            result.Add("ПУДЕЛЬ миниатюрный (м)");
            result.Add("ПУДЕЛЬ той (м)");
            result.Add("РУССКАЯ ЦВЕТНАЯ БОЛОНКА (м)");
            // These two entries differ only by an abbreviation written with a hyphen. Exact string
            // comparison is needed to tell them apart.
            result.Add("РУССКИЙ ТОЙ Г-Ш (м)");
            result.Add("РУССКИЙ ТОЙ Д-Ш (м)");
            result.Add("ТИБЕТСКИЙ СПАНИЕЛЬ (м)");
            result.Add("ТИБЕТСКИЙ ТЕРЬЕР (с)");
            result.Add("ФРАНЦУЗСКИЙ БУЛЬДОГ (с)");
            result.Add("ЧИХУАХУА (м)");
            result.Add("ШИ ТЦУ (с)");
            result.Add("ЯПОНСКИЙ ХИН (м)");
            // The final run begins here and goes on to the end of the dog list.
            result.Add("АЗАВАК (с)");
            result.Add("АФГАНСКАЯ АБОРИГЕННАЯ БОРЗАЯ (к)");
            result.Add("АФГАНСКАЯ БОРЗАЯ (к)");
            result.Add("ГРЕЙХАУНД (к)");
            result.Add("ИРЛАНДСКИЙ ВОЛКОДАВ (г)");
            result.Add("ИСПАНСКАЯ БОРЗАЯ (ГАЛТЬГО ЭСПАНЬЕЛЬ) (с)");
            result.Add("МАЛАЯ ИТАЛЬЯНСКАЯ БОРЗАЯ (ЛЕВРЕТКА) (м)");
            result.Add("ПОЛЬСКАЯ БОРЗАЯ (польский харт) (к)");
            result.Add("РУССКАЯ ПСОВАЯ БОРЗАЯ (к)");
            result.Add("САЛЮКИ (с)");
            result.Add("ТАЗЫ (с)");
            result.Add("ТАЙГАН (с)");
            result.Add("УИППЕТ (с)");
            result.Add("ХОРТАЯ БОРЗАЯ (к)");
            // Last dog entry. No sorting or de-duplication happens after it.
            result.Add("ШОТЛАНДСКАЯ БОРЗАЯ (ДИРХАУНД) (к)");

            // Returns the list in exactly the order the literals were added.
            return result;
        }
    }
}
