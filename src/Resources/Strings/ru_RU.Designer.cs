namespace EvteTo.Resources.Strings {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ru_RU {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ru_RU() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("EvteTo.Resources.Strings.ru-RU", typeof(ru_RU).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ПРИМИТЬ.
        /// </summary>
        internal static string ACCEPT {
            get {
                return ResourceManager.GetString("ACCEPT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 100.
        /// </summary>
        internal static string ADF_100 {
            get {
                return ResourceManager.GetString("ADF_100", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 250.
        /// </summary>
        internal static string ADF_250 {
            get {
                return ResourceManager.GetString("ADF_250", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 500.
        /// </summary>
        internal static string ADF_500 {
            get {
                return ResourceManager.GetString("ADF_500", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 750.
        /// </summary>
        internal static string ADF_750 {
            get {
                return ResourceManager.GetString("ADF_750", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Счетчик пакетов настроек.
        /// </summary>
        internal static string ADJUST_BATCH_COUNT {
            get {
                return ResourceManager.GetString("ADJUST_BATCH_COUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Адрес изображения при настройках.
        /// </summary>
        internal static string ADJUST_IMAGE_ADDRESS {
            get {
                return ResourceManager.GetString("ADJUST_IMAGE_ADDRESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Счетчик печати при настройках.
        /// </summary>
        internal static string ADJUST_PRINT_COUNT {
            get {
                return ResourceManager.GetString("ADJUST_PRINT_COUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Следующие изменения нельзя изменить. Продолжить?.
        /// </summary>
        internal static string ALTERATION_WARNING {
            get {
                return ResourceManager.GetString("ALTERATION_WARNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение особых настроек.
        /// </summary>
        internal static string ALTERATION_WARNING_TITLE {
            get {
                return ResourceManager.GetString("ALTERATION_WARNING_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ИЗМЕНЕНИЯ.
        /// </summary>
        internal static string ALTERATIONS {
            get {
                return ResourceManager.GetString("ALTERATIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользовательские изменения.
        /// </summary>
        internal static string APPLICATION_OVERRIDES {
            get {
                return ResourceManager.GetString("APPLICATION_OVERRIDES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройка программы.
        /// </summary>
        internal static string APPLICATION_SETTING {
            get {
                return ResourceManager.GetString("APPLICATION_SETTING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Арабский.
        /// </summary>
        internal static string ARABIC {
            get {
                return ResourceManager.GetString("ARABIC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Automatic start.
        /// </summary>
        internal static string AUTO_START {
            get {
                return ResourceManager.GetString("AUTO_START", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на АВТОМАТИЧЕСКИЙ ПОДЪЕМНИК.
        /// </summary>
        internal static string AUTOMATIC_ELEVATOR {
            get {
                return ResourceManager.GetString("AUTOMATIC_ELEVATOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на БЛОК.
        /// </summary>
        internal static string BLOCK {
            get {
                return ResourceManager.GetString("BLOCK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Бразильский язык португальский.
        /// </summary>
        internal static string BRAZIL_PORTUGUESE {
            get {
                return ResourceManager.GetString("BRAZIL_PORTUGUESE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Щелчок.
        /// </summary>
        internal static string BUTTON_CLICK {
            get {
                return ResourceManager.GetString("BUTTON_CLICK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Кнопка нажата.
        /// </summary>
        internal static string BUTTON_PRESS {
            get {
                return ResourceManager.GetString("BUTTON_PRESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Калибровка завершилась успешно..
        /// </summary>
        internal static string CAL_SUCCEEDED {
            get {
                return ResourceManager.GetString("CAL_SUCCEEDED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ОТМЕНА.
        /// </summary>
        internal static string CANCEL {
            get {
                return ResourceManager.GetString("CANCEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Звон.
        /// </summary>
        internal static string CHIMES {
            get {
                return ResourceManager.GetString("CHIMES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аккорд вниз.
        /// </summary>
        internal static string CHORD_DOWN {
            get {
                return ResourceManager.GetString("CHORD_DOWN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аккорд мягко.
        /// </summary>
        internal static string CHORD_FLAT {
            get {
                return ResourceManager.GetString("CHORD_FLAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аккорд низко.
        /// </summary>
        internal static string CHORD_LOW {
            get {
                return ResourceManager.GetString("CHORD_LOW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аккорд высоко.
        /// </summary>
        internal static string CHORD_SHARP {
            get {
                return ResourceManager.GetString("CHORD_SHARP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аккорд.
        /// </summary>
        internal static string CHORD_SYNTH {
            get {
                return ResourceManager.GetString("CHORD_SYNTH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аккорд синтез вниз.
        /// </summary>
        internal static string CHORD_SYNTH_LOW {
            get {
                return ResourceManager.GetString("CHORD_SYNTH_LOW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аккорд синтез вверх.
        /// </summary>
        internal static string CHORD_SYNTH_UP {
            get {
                return ResourceManager.GetString("CHORD_SYNTH_UP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Прекратить путь.
        /// </summary>
        internal static string CLEAR_PATH {
            get {
                return ResourceManager.GetString("CLEAR_PATH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Щелчок.
        /// </summary>
        internal static string CLICKS {
            get {
                return ResourceManager.GetString("CLICKS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрыть.
        /// </summary>
        internal static string CLOSE {
            get {
                return ResourceManager.GetString("CLOSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрыто.
        /// </summary>
        internal static string CLOSED {
            get {
                return ResourceManager.GetString("CLOSED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на КОД.
        /// </summary>
        internal static string CODE {
            get {
                return ResourceManager.GetString("CODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Панель управления.
        /// </summary>
        internal static string CONTROL_PANEL {
            get {
                return ResourceManager.GetString("CONTROL_PANEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Только подсчет.
        /// </summary>
        internal static string COUNT_ONLY {
            get {
                return ResourceManager.GetString("COUNT_ONLY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Режим "Только счет".
        /// </summary>
        internal static string COUNT_ONLY_MODE {
            get {
                return ResourceManager.GetString("COUNT_ONLY_MODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В режиме "Только подсчет" картинки будут потеряны....
        /// </summary>
        internal static string COUNT_ONLY_MSG {
            get {
                return ResourceManager.GetString("COUNT_ONLY_MSG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "Только подсчет" не допускается с "мультидача"..
        /// </summary>
        internal static string COUNT_ONLY_MULTIFEED {
            get {
                return ResourceManager.GetString("COUNT_ONLY_MULTIFEED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тестовая только счет.
        /// </summary>
        internal static string COUNT_ONLY_TEST {
            get {
                return ResourceManager.GetString("COUNT_ONLY_TEST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чешский.
        /// </summary>
        internal static string CZECH {
            get {
                return ResourceManager.GetString("CZECH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ДАТА.
        /// </summary>
        internal static string DATE {
            get {
                return ResourceManager.GetString("DATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на УДАЛИТЬ.
        /// </summary>
        internal static string DELETE {
            get {
                return ResourceManager.GetString("DELETE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить изменения.
        /// </summary>
        internal static string DELETE_ALTERATIONS {
            get {
                return ResourceManager.GetString("DELETE_ALTERATIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ДИАГНОСТИКА.
        /// </summary>
        internal static string DIAGNOSTICS {
            get {
                return ResourceManager.GetString("DIAGNOSTICS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Звонок.
        /// </summary>
        internal static string DING {
            get {
                return ResourceManager.GetString("DING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Звонок в нижнем регистре.
        /// </summary>
        internal static string DING_FLAT {
            get {
                return ResourceManager.GetString("DING_FLAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Звонок в верхнем регистре.
        /// </summary>
        internal static string DING_THREE {
            get {
                return ResourceManager.GetString("DING_THREE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отключить проверку длины.
        /// </summary>
        internal static string DISABLE_LENGTH_CHECK {
            get {
                return ResourceManager.GetString("DISABLE_LENGTH_CHECK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Включить проверку длины для всех партий.
        /// </summary>
        internal static string DISABLE_LENGTH_CHECK_BATCH {
            get {
                return ResourceManager.GetString("DISABLE_LENGTH_CHECK_BATCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отключить мультидача.
        /// </summary>
        internal static string DISABLE_MULTIFEED {
            get {
                return ResourceManager.GetString("DISABLE_MULTIFEED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ручное отключение печати.
        /// </summary>
        internal static string DISABLE_PRINTING {
            get {
                return ResourceManager.GetString("DISABLE_PRINTING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ.
        /// </summary>
        internal static string DOCUMENT {
            get {
                return ResourceManager.GetString("DOCUMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Датчик документов.
        /// </summary>
        internal static string DOCUMENT_FEEDER {
            get {
                return ResourceManager.GetString("DOCUMENT_FEEDER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обработка   документа.
        /// </summary>
        internal static string DOCUMENT_HANDLING {
            get {
                return ResourceManager.GetString("DOCUMENT_HANDLING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Увеличенный&gt;.
        /// </summary>
        internal static string DOCUMENT_HANDLING_BEST {
            get {
                return ResourceManager.GetString("DOCUMENT_HANDLING_BEST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Декорированные.
        /// </summary>
        internal static string DOCUMENT_HANDLING_FRAGILE {
            get {
                return ResourceManager.GetString("DOCUMENT_HANDLING_FRAGILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Управление документом улучшился.
        /// </summary>
        internal static string DOCUMENT_HANDLING_IMPROVED {
            get {
                return ResourceManager.GetString("DOCUMENT_HANDLING_IMPROVED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обычный.
        /// </summary>
        internal static string DOCUMENT_HANDLING_NORMAL {
            get {
                return ResourceManager.GetString("DOCUMENT_HANDLING_NORMAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Цементик.
        /// </summary>
        internal static string DOCUMENT_HANDLING_THICK {
            get {
                return ResourceManager.GetString("DOCUMENT_HANDLING_THICK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тонкий.
        /// </summary>
        internal static string DOCUMENT_HANDLING_THIN {
            get {
                return ResourceManager.GetString("DOCUMENT_HANDLING_THIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на История Документов.
        /// </summary>
        internal static string DOCUMENT_HISTORY {
            get {
                return ResourceManager.GetString("DOCUMENT_HISTORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ДОКУМЕНТА.
        /// </summary>
        internal static string DOCUMENTS {
            get {
                return ResourceManager.GetString("DOCUMENTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ГОТОВО.
        /// </summary>
        internal static string DONE {
            get {
                return ResourceManager.GetString("DONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ЗАГРУЗКА ФАЙЛА ЗАВЕРШЕНА.
        /// </summary>
        internal static string DOWNLOAD_COMPLETE {
            get {
                return ResourceManager.GetString("DOWNLOAD_COMPLETE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка Закачки.
        /// </summary>
        internal static string DOWNLOAD_FAILED {
            get {
                return ResourceManager.GetString("DOWNLOAD_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка успешна.
        /// </summary>
        internal static string DOWNLOAD_SUCCESS {
            get {
                return ResourceManager.GetString("DOWNLOAD_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ЗАГРУЗКА... ПОЖАЛУЙСТА, ПОДОЖДИТЕ.
        /// </summary>
        internal static string DOWNLOADING_WAIT {
            get {
                return ResourceManager.GetString("DOWNLOADING_WAIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Двойной Стекинг.
        /// </summary>
        internal static string DUAL_STACKING {
            get {
                return ResourceManager.GetString("DUAL_STACKING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Голландский.
        /// </summary>
        internal static string DUTCH {
            get {
                return ResourceManager.GetString("DUTCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ЛИФТ.
        /// </summary>
        internal static string ELEVATOR {
            get {
                return ResourceManager.GetString("ELEVATOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конец партии.
        /// </summary>
        internal static string END_BATCH {
            get {
                return ResourceManager.GetString("END_BATCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Английский.
        /// </summary>
        internal static string ENGLISH {
            get {
                return ResourceManager.GetString("ENGLISH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ОШИБКА.
        /// </summary>
        internal static string ERROR {
            get {
                return ResourceManager.GetString("ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на СОБЫТИЕ.
        /// </summary>
        internal static string EVENT {
            get {
                return ResourceManager.GetString("EVENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание события.
        /// </summary>
        internal static string EVENT_DESCRIPTION {
            get {
                return ResourceManager.GetString("EVENT_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Восклицательный.
        /// </summary>
        internal static string EXCLAMATION {
            get {
                return ResourceManager.GetString("EXCLAMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Включить/отключить патч‐рамка при выходе.
        /// </summary>
        internal static string EXIT_TRAY_TOGGLE_PATCH {
            get {
                return ResourceManager.GetString("EXIT_TRAY_TOGGLE_PATCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Включить/отключить патч-рамка при выходе: {0}.
        /// </summary>
        internal static string EXIT_TRAY_TOGGLE_PATCH_X {
            get {
                return ResourceManager.GetString("EXIT_TRAY_TOGGLE_PATCH_X", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Регулировка объема подачи.
        /// </summary>
        internal static string FEED_SPEED_ADJUSTMENT {
            get {
                return ResourceManager.GetString("FEED_SPEED_ADJUSTMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ВЕРСИЯ ПРОШИВКИ.
        /// </summary>
        internal static string FIRMWARE_VERSION {
            get {
                return ResourceManager.GetString("FIRMWARE_VERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ДАТА ПЕРВОГО СКАНИРОВАНИЯ.
        /// </summary>
        internal static string FIRST_SCAN_DATE {
            get {
                return ResourceManager.GetString("FIRST_SCAN_DATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на FLASHMEM SHORTAGE.
        /// </summary>
        internal static string FLASHMEM_SHORTAGE {
            get {
                return ResourceManager.GetString("FLASHMEM_SHORTAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Французский.
        /// </summary>
        internal static string FRENCH {
            get {
                return ResourceManager.GetString("FRENCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Фронт.
        /// </summary>
        internal static string FRONT {
            get {
                return ResourceManager.GetString("FRONT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ФРОНТАЛЬНЫЕ ЛАМПЫ ВКЛЮЧЕНЫ.
        /// </summary>
        internal static string FRONT_LAMPS_ON_HOURS {
            get {
                return ResourceManager.GetString("FRONT_LAMPS_ON_HOURS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Немецкий.
        /// </summary>
        internal static string GERMAN {
            get {
                return ResourceManager.GetString("GERMAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Греческий.
        /// </summary>
        internal static string GREEK {
            get {
                return ResourceManager.GetString("GREEK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скрыть значение изменения.
        /// </summary>
        internal static string HIDE_ALTERATION_VALUE {
            get {
                return ResourceManager.GetString("HIDE_ALTERATION_VALUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ВЫСОКИЙ.
        /// </summary>
        internal static string HIGH {
            get {
                return ResourceManager.GetString("HIGH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Наивысшее качество.
        /// </summary>
        internal static string HIGHEST_QUALITY {
            get {
                return ResourceManager.GetString("HIGHEST_QUALITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Самая быстрая скорость.
        /// </summary>
        internal static string HIGHEST_SPEED {
            get {
                return ResourceManager.GetString("HIGHEST_SPEED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Венгерский.
        /// </summary>
        internal static string HUNGARIAN {
            get {
                return ResourceManager.GetString("HUNGARIAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на УРОВЕНЬ ДОСТУПА 1.
        /// </summary>
        internal static string IA_LEVEL_1 {
            get {
                return ResourceManager.GetString("IA_LEVEL_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на УРОВЕНЬ ДОСТУПА 2.
        /// </summary>
        internal static string IA_LEVEL_2 {
            get {
                return ResourceManager.GetString("IA_LEVEL_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на УРОВЕНЬ ДОСТУПА 3.
        /// </summary>
        internal static string IA_LEVEL_3 {
            get {
                return ResourceManager.GetString("IA_LEVEL_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на СОСТОЯНИЕ ПРОСТОЯ.
        /// </summary>
        internal static string IDLE_STATE {
            get {
                return ResourceManager.GetString("IDLE_STATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Адрес изображения.
        /// </summary>
        internal static string IMAGE_ADDRESS {
            get {
                return ResourceManager.GetString("IMAGE_ADDRESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Режим адреса изображения.
        /// </summary>
        internal static string IMAGE_ADDRESS_MODE {
            get {
                return ResourceManager.GetString("IMAGE_ADDRESS_MODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перезапуск сканера. Пожалуйста, подождите...
        ///Убедитесь, что ПАТЧ-ШТАМП лист подается через датчик в начале калибровки и ничего в подаче загрузки.
        ///
        ///Используйте предоставленный патч-рамка или тест, пустой лист бумаги..
        /// </summary>
        internal static string IMAGE_CAL_MSG {
            get {
                return ResourceManager.GetString("IMAGE_CAL_MSG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Калибровка изображения активирована.
        /// </summary>
        internal static string IMAGE_CALIBRATION_TITLE {
            get {
                return ResourceManager.GetString("IMAGE_CALIBRATION_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ОБРАБОТКА ИЗОБРАЖЕНИЯ.
        /// </summary>
        internal static string IMAGE_PROCESSING {
            get {
                return ResourceManager.GetString("IMAGE_PROCESSING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Batesштамп {0}.
        /// </summary>
        internal static string INDEXING_FORMAT_BATES_STAMP {
            get {
                return ResourceManager.GetString("INDEXING_FORMAT_BATES_STAMP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DocID x/<x1={0}-{1}/{2}>.
        /// </summary>
        internal static string INDEXING_FORMAT_MULTIPLE_PAGES {
            get {
                return ResourceManager.GetString("INDEXING_FORMAT_MULTIPLE_PAGES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DocID x/<x1={0}/{1}>.
        /// </summary>
        internal static string INDEXING_FORMAT_SINGLE_PAGE {
            get {
                return ResourceManager.GetString("INDEXING_FORMAT_SINGLE_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ЧАСЫ GMT.
        /// </summary>
        internal static string INFO_GMT_CLOCK {
            get {
                return ResourceManager.GetString("INFO_GMT_CLOCK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Местные часы.
        /// </summary>
        internal static string INFO_LOCAL_CLOCK {
            get {
                return ResourceManager.GetString("INFO_LOCAL_CLOCK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ИНФОРМАЦИЯ.
        /// </summary>
        internal static string INFORMATION {
            get {
                return ResourceManager.GetString("INFORMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка инициализации. Некоторые настройки могут быть недоступны..
        /// </summary>
        internal static string INIT_FAILED_MSG {
            get {
                return ResourceManager.GetString("INIT_FAILED_MSG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Инициализировать.
        /// </summary>
        internal static string INIT_MESSAGE_1 {
            get {
                return ResourceManager.GetString("INIT_MESSAGE_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Инициализирован.
        /// </summary>
        internal static string INITIALIZED {
            get {
                return ResourceManager.GetString("INITIALIZED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Итальянский.
        /// </summary>
        internal static string ITALIAN {
            get {
                return ResourceManager.GetString("ITALIAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на JAM.
        /// </summary>
        internal static string JAM {
            get {
                return ResourceManager.GetString("JAM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Японский.
        /// </summary>
        internal static string JAPANESE {
            get {
                return ResourceManager.GetString("JAPANESE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Корейский.
        /// </summary>
        internal static string KOREAN {
            get {
                return ResourceManager.GetString("KOREAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ЯЗЫК.
        /// </summary>
        internal static string LANGUAGE {
            get {
                return ResourceManager.GetString("LANGUAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ПОСЛЕДНЯЯ DOC ID.
        /// </summary>
        internal static string LAST_IMAGE_ADDRESS {
            get {
                return ResourceManager.GetString("LAST_IMAGE_ADDRESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ДАТА ПОСЛЕДНЕГО ФОРМАТА.
        /// </summary>
        internal static string LAST_INDEXING_FORMAT {
            get {
                return ResourceManager.GetString("LAST_INDEXING_FORMAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Последнее Значение.
        /// </summary>
        internal static string LAST_INDEXING_VALUE {
            get {
                return ResourceManager.GetString("LAST_INDEXING_VALUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Слева.
        /// </summary>
        internal static string LEFT {
            get {
                return ResourceManager.GetString("LEFT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Низкий.
        /// </summary>
        internal static string LOW {
            get {
                return ResourceManager.GetString("LOW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ОПУСТИТЬ ЛИФТ.
        /// </summary>
        internal static string LOWER_ELEVATOR {
            get {
                return ResourceManager.GetString("LOWER_ELEVATOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ИНТЕРВАЛЬНОЕ ОБСЛУЖИВАНИЕ.
        /// </summary>
        internal static string MAINTENANCE_INTERVALS {
            get {
                return ResourceManager.GetString("MAINTENANCE_INTERVALS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перезапуск сканера. Пожалуйста, подождите...
        ///Убедитесь, что пустой лист бумаги подается через датчик в начале калибровки и ничего в подаче загрузки..
        /// </summary>
        internal static string MECH_CAL_MSG {
            get {
                return ResourceManager.GetString("MECH_CAL_MSG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Мех.
        /// </summary>
        internal static string MECH_CALIBRATION {
            get {
                return ResourceManager.GetString("MECH_CALIBRATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на МЕХАНИЧЕСКИЙ.
        /// </summary>
        internal static string MECHANICAL {
            get {
                return ResourceManager.GetString("MECHANICAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Средний.
        /// </summary>
        internal static string MEDIUM {
            get {
                return ResourceManager.GetString("MEDIUM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на МОДУЛЬ ПОДАЧИ.
        /// </summary>
        internal static string METER_FEED_MODULE {
            get {
                return ResourceManager.GetString("METER_FEED_MODULE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ШИНЫ ПОДАЧИ.
        /// </summary>
        internal static string METER_FEED_TIRES {
            get {
                return ResourceManager.GetString("METER_FEED_TIRES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ЧАСЫ.
        /// </summary>
        internal static string METER_HOURS {
            get {
                return ResourceManager.GetString("METER_HOURS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на УПРАВЛЕНИЕ СРОКОМ ХРАНЕНИЯ.
        /// </summary>
        internal static string METER_MANAGEMENT {
            get {
                return ResourceManager.GetString("METER_MANAGEMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на METER RESET.
        /// </summary>
        internal static string METER_RESET {
            get {
                return ResourceManager.GetString("METER_RESET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы уверены, что хотите перезагрузить {0} счетчик?.
        /// </summary>
        internal static string METER_RESET_CONFIRMATION {
            get {
                return ResourceManager.GetString("METER_RESET_CONFIRMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы уверены, что хотите перезагрузить {0} счетчики?.
        /// </summary>
        internal static string METER_RESET_CONFIRMATION_MULTIPLE {
            get {
                return ResourceManager.GetString("METER_RESET_CONFIRMATION_MULTIPLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на МОДУЛЬ СЕПАРАТОРА.
        /// </summary>
        internal static string METER_SPERATOR_MODULE {
            get {
                return ResourceManager.GetString("METER_SPERATOR_MODULE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ПЛОЩАДКА СЕПАРАТОРА.
        /// </summary>
        internal static string METER_SPERATOR_PAD {
            get {
                return ResourceManager.GetString("METER_SPERATOR_PAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ШИНЫ СЕПАРАТОРА.
        /// </summary>
        internal static string METER_SPERATOR_TIRES {
            get {
                return ResourceManager.GetString("METER_SPERATOR_TIRES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ТЕСТ МИКРОФОНА.
        /// </summary>
        internal static string MICROPHONE_TEST {
            get {
                return ResourceManager.GetString("MICROPHONE_TEST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Минус 8.
        /// </summary>
        internal static string MINUS_EIGHT {
            get {
                return ResourceManager.GetString("MINUS_EIGHT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Минус пять.
        /// </summary>
        internal static string MINUS_FIVE {
            get {
                return ResourceManager.GetString("MINUS_FIVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Минус четыре.
        /// </summary>
        internal static string MINUS_FOUR {
            get {
                return ResourceManager.GetString("MINUS_FOUR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Минус 9.
        /// </summary>
        internal static string MINUS_NINE {
            get {
                return ResourceManager.GetString("MINUS_NINE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Минус один.
        /// </summary>
        internal static string MINUS_ONE {
            get {
                return ResourceManager.GetString("MINUS_ONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Минус 7.
        /// </summary>
        internal static string MINUS_SEVEN {
            get {
                return ResourceManager.GetString("MINUS_SEVEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Минус 6.
        /// </summary>
        internal static string MINUS_SIX {
            get {
                return ResourceManager.GetString("MINUS_SIX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Минус 3.
        /// </summary>
        internal static string MINUS_THREE {
            get {
                return ResourceManager.GetString("MINUS_THREE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Минус 2.
        /// </summary>
        internal static string MINUS_TWO {
            get {
                return ResourceManager.GetString("MINUS_TWO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ОБНАРУЖЕНИЕ МУЛЬТИПОДАЧИ.
        /// </summary>
        internal static string MISFEED_DETECTION {
            get {
                return ResourceManager.GetString("MISFEED_DETECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на МУЛЬТИДАЧА.
        /// </summary>
        internal static string MULTIFEED {
            get {
                return ResourceManager.GetString("MULTIFEED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Мультивывод сенсорных панелей.
        /// </summary>
        internal static string MUTLIFEED_SENSORS {
            get {
                return ResourceManager.GetString("MUTLIFEED_SENSORS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на НОВОЕ ИЗМЕНЕНИЕ.
        /// </summary>
        internal static string NEW_ALTERATION {
            get {
                return ResourceManager.GetString("NEW_ALTERATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ДАЛЕЕ.
        /// </summary>
        internal static string NEXT {
            get {
                return ResourceManager.GetString("NEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на НЕТ.
        /// </summary>
        internal static string NO {
            get {
                return ResourceManager.GetString("NO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на НЕТ.
        /// </summary>
        internal static string NONE {
            get {
                return ResourceManager.GetString("NONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нормальный.
        /// </summary>
        internal static string NORMAL {
            get {
                return ResourceManager.GetString("NORMAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Уведомлять.
        /// </summary>
        internal static string NOTIFY {
            get {
                return ResourceManager.GetString("NOTIFY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ВЫКЛ.
        /// </summary>
        internal static string OFF {
            get {
                return ResourceManager.GetString("OFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ОК.
        /// </summary>
        internal static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ИСКЛЮЧИТЬ МУЛЬТИДАЧУ.
        /// </summary>
        internal static string OMIT_MULTIFEED {
            get {
                return ResourceManager.GetString("OMIT_MULTIFEED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ПРИСПОСОБЛЕНИЕ ДЛЯ ИСКЛЮЧЕНИЯ ИЗ ПЯТНА.
        /// </summary>
        internal static string OMIT_PATCH {
            get {
                return ResourceManager.GetString("OMIT_PATCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ПУСТИТЬ ПЕЧАТЬ.
        /// </summary>
        internal static string OMIT_PRINT {
            get {
                return ResourceManager.GetString("OMIT_PRINT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ИСКЛЮЧИТЬ ОДИН.
        /// </summary>
        internal static string OMIT_SINGLE {
            get {
                return ResourceManager.GetString("OMIT_SINGLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ИСКЛЮЧИТЬ.
        /// </summary>
        internal static string OMIT_TOGGLE {
            get {
                return ResourceManager.GetString("OMIT_TOGGLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ТИП ОПУСКАЕТСЯ.
        /// </summary>
        internal static string OMIT_TYPE {
            get {
                return ResourceManager.GetString("OMIT_TYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ВКЛ.
        /// </summary>
        internal static string ON {
            get {
                return ResourceManager.GetString("ON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ОТКРЫТО.
        /// </summary>
        internal static string OPEN {
            get {
                return ResourceManager.GetString("OPEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ОПЕРАТОРСКИЙ ЖУРНАЛ.
        /// </summary>
        internal static string OPERATOR_LOG {
            get {
                return ResourceManager.GetString("OPERATOR_LOG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ПЕРЕОПРЕДЕЛЕНИЯ.
        /// </summary>
        internal static string OVERRIDES {
            get {
                return ResourceManager.GetString("OVERRIDES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ИСТОЧНИК БУМАГИ.
        /// </summary>
        internal static string PAPER_SOURCE {
            get {
                return ResourceManager.GetString("PAPER_SOURCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Патч-код обнаружен..
        /// </summary>
        internal static string PATCH_DETECTED {
            get {
                return ResourceManager.GetString("PATCH_DETECTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Калибровка Patch-Reader.
        /// </summary>
        internal static string PATCH_READER_CALIBRATION {
            get {
                return ResourceManager.GetString("PATCH_READER_CALIBRATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверить патч.
        /// </summary>
        internal static string PATCH_TEST {
            get {
                return ResourceManager.GetString("PATCH_TEST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тест Патч-Рамка HW.
        /// </summary>
        internal static string PATCH_TEST_HARDWARE {
            get {
                return ResourceManager.GetString("PATCH_TEST_HARDWARE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перезапуск сканера. Пожалуйста, подождите...
        ///Убедитесь, что пустой лист бумаги подается в сканер через датчик УЗДС в начале теста и ничего не подается в загрузку.
        ///
        ///Продолжайте использовать бумагу вместе с рукой, когда указывается для выполнения теста..
        /// </summary>
        internal static string PATCH_TEST_MSG {
            get {
                return ResourceManager.GetString("PATCH_TEST_MSG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ПРИОСТАНОВЛЕНО.
        /// </summary>
        internal static string PAUSED {
            get {
                return ResourceManager.GetString("PAUSED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ПОЖАЛУЙСТА, ПОДОЖДИТЕ, ПОКА ИЗОБРАЖЕНИЯ СОХРАНЯЮТСЯ НА ВАШЕМ КОМПЬЮТЕРЕ.
        /// </summary>
        internal static string PLEASE_WAIT_FOR_IMAGES {
            get {
                return ResourceManager.GetString("PLEASE_WAIT_FOR_IMAGES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Плюс один.
        /// </summary>
        internal static string PLUS_ONE {
            get {
                return ResourceManager.GetString("PLUS_ONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Польский.
        /// </summary>
        internal static string POLISH {
            get {
                return ResourceManager.GetString("POLISH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на высокая поп.
        /// </summary>
        internal static string POP_HIGH {
            get {
                return ResourceManager.GetString("POP_HIGH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на низкая поп.
        /// </summary>
        internal static string POP_LOW {
            get {
                return ResourceManager.GetString("POP_LOW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поп‐ап.
        /// </summary>
        internal static string POP_UP {
            get {
                return ResourceManager.GetString("POP_UP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ПОСТ-ВОЗВРАТНЫЙ ПОВОРОТ.
        /// </summary>
        internal static string POST_SCAN_ROTATION {
            get {
                return ResourceManager.GetString("POST_SCAN_ROTATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ЧАСЫ ВКЛЮЧЕНИЯ ПИТАНИЯ.
        /// </summary>
        internal static string POWER_ON_HOURS {
            get {
                return ResourceManager.GetString("POWER_ON_HOURS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Мощность Saver.
        /// </summary>
        internal static string POWER_SAVER {
            get {
                return ResourceManager.GetString("POWER_SAVER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ВЫКЛЮЧЕНИЕ ПЕЧАТИ.
        /// </summary>
        internal static string PRINT_OFFSET {
            get {
                return ResourceManager.GetString("PRINT_OFFSET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ТЕСТ ПЕЧАТИ.
        /// </summary>
        internal static string PRINT_TEST {
            get {
                return ResourceManager.GetString("PRINT_TEST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перезапуск сканера. Пожалуйста, подождите, пока печатается текст.
        /// </summary>
        internal static string PRINT_TEST_MSG {
            get {
                return ResourceManager.GetString("PRINT_TEST_MSG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PRINTER UNITS.
        /// </summary>
        internal static string PRINTER_UNITS {
            get {
                return ResourceManager.GetString("PRINTER_UNITS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Английский.
        /// </summary>
        internal static string PRINTER_UNITS_ENGLISH {
            get {
                return ResourceManager.GetString("PRINTER_UNITS_ENGLISH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на в.
        /// </summary>
        internal static string PRINTER_UNITS_ENGLISH_ABBREV {
            get {
                return ResourceManager.GetString("PRINTER_UNITS_ENGLISH_ABBREV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Метрические.
        /// </summary>
        internal static string PRINTER_UNITS_METRIC {
            get {
                return ResourceManager.GetString("PRINTER_UNITS_METRIC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на см.
        /// </summary>
        internal static string PRINTER_UNITS_METRIC_ABBREV {
            get {
                return ResourceManager.GetString("PRINTER_UNITS_METRIC_ABBREV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ГОТОВ.
        /// </summary>
        internal static string READY {
            get {
                return ResourceManager.GetString("READY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сзади.
        /// </summary>
        internal static string REAR {
            get {
                return ResourceManager.GetString("REAR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ЗАДНИЙ ВЫПУСКНОЙ ПЕРЕЛИВ.
        /// </summary>
        internal static string REAR_EXIT_DIVERTER {
            get {
                return ResourceManager.GetString("REAR_EXIT_DIVERTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ЗАДНИЕ ЛАМПЫ ВКЛЮЧЕНЫ.
        /// </summary>
        internal static string REAR_LAMPS_ON_HOURS {
            get {
                return ResourceManager.GetString("REAR_LAMPS_ON_HOURS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на СБРОСИТЬ ВСЕ НАСТРОЙКИ.
        /// </summary>
        internal static string RESET_ALL_SETTINGS {
            get {
                return ResourceManager.GetString("RESET_ALL_SETTINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на При перезагрузке настроек будут удалены старые параметры. Продолжать?.
        /// </summary>
        internal static string RESET_SETTINGS_CONFIRMATION {
            get {
                return ResourceManager.GetString("RESET_SETTINGS_CONFIRMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на восстановление настроек к значениям по умолчанию.
        /// </summary>
        internal static string RESET_SETTINGS_CONFIRMATION_TITLE {
            get {
                return ResourceManager.GetString("RESET_SETTINGS_CONFIRMATION_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Счет сброса файла.
        /// </summary>
        internal static string RESET_USER_COUNTER {
            get {
                return ResourceManager.GetString("RESET_USER_COUNTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Правильно.
        /// </summary>
        internal static string RIGHT {
            get {
                return ResourceManager.GetString("RIGHT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Румынский.
        /// </summary>
        internal static string ROMANIAN {
            get {
                return ResourceManager.GetString("ROMANIAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поворот 180°.
        /// </summary>
        internal static string ROTATE_180 {
            get {
                return ResourceManager.GetString("ROTATE_180", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поворот 270°.
        /// </summary>
        internal static string ROTATE_270 {
            get {
                return ResourceManager.GetString("ROTATE_270", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поворот 90°.
        /// </summary>
        internal static string ROTATE_90 {
            get {
                return ResourceManager.GetString("ROTATE_90", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вращение автоматического документа.
        /// </summary>
        internal static string ROTATE_AUTOMATIC {
            get {
                return ResourceManager.GetString("ROTATE_AUTOMATIC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Автоматическое вращение на 180°.
        /// </summary>
        internal static string ROTATE_AUTOMATIC_180 {
            get {
                return ResourceManager.GetString("ROTATE_AUTOMATIC_180", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Автоматическое вращение на 270°.
        /// </summary>
        internal static string ROTATE_AUTOMATIC_270 {
            get {
                return ResourceManager.GetString("ROTATE_AUTOMATIC_270", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ROTATE AUTOMATIC 90°.
        /// </summary>
        internal static string ROTATE_AUTOMATIC_90 {
            get {
                return ResourceManager.GetString("ROTATE_AUTOMATIC_90", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Русский.
        /// </summary>
        internal static string RUSSIAN {
            get {
                return ResourceManager.GetString("RUSSIAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ПОРЯДКОВЫЙ НОМЕР СКАНЕРА.
        /// </summary>
        internal static string SCANNER_SERIAL_NUMBER {
            get {
                return ResourceManager.GetString("SCANNER_SERIAL_NUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на СКАНИРОВАНИЕ.
        /// </summary>
        internal static string SCANNING {
            get {
                return ResourceManager.GetString("SCANNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на САМОТЕСТИРОВАНИЕ.
        /// </summary>
        internal static string SELF_TEST {
            get {
                return ResourceManager.GetString("SELF_TEST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ТЕСТ ЗАВЕРШЕН.
        /// </summary>
        internal static string SELF_TEST_COMPLETE {
            get {
                return ResourceManager.GetString("SELF_TEST_COMPLETE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Калибровка завершилась неудачно, пытаюсь еще раз..
        /// </summary>
        internal static string SELF_TEST_FAILED {
            get {
                return ResourceManager.GetString("SELF_TEST_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Самотестирование прошло успешно.
        /// </summary>
        internal static string SELF_TEST_SUCCEEDED {
            get {
                return ResourceManager.GetString("SELF_TEST_SUCCEEDED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ТЕСТ НАЧАТ. Пожалуйста, подождите ...
        /// </summary>
        internal static string SELF_TEST_WAIT {
            get {
                return ResourceManager.GetString("SELF_TEST_WAIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на УСТАНОВКИ.
        /// </summary>
        internal static string SETTINGS {
            get {
                return ResourceManager.GetString("SETTINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ЛИСТ.
        /// </summary>
        internal static string SHEET {
            get {
                return ResourceManager.GetString("SHEET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ПОКАЗАТЬ СЧЕТ ПОЛЬЗОВАТЕЛЯ.
        /// </summary>
        internal static string SHOW_USER_COUNTER {
            get {
                return ResourceManager.GetString("SHOW_USER_COUNTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Упрощенный китайский.
        /// </summary>
        internal static string SIMPLIFIED_CHINESE {
            get {
                return ResourceManager.GetString("SIMPLIFIED_CHINESE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на испанский.
        /// </summary>
        internal static string SPANISH {
            get {
                return ResourceManager.GetString("SPANISH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скорость.
        /// </summary>
        internal static string SPEED {
            get {
                return ResourceManager.GetString("SPEED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ОБНАРУЖЕНИЕ СКОБ.
        /// </summary>
        internal static string STAPLE_DETECTION {
            get {
                return ResourceManager.GetString("STAPLE_DETECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на СТОП.
        /// </summary>
        internal static string STOP {
            get {
                return ResourceManager.GetString("STOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ВРЕМЯ.
        /// </summary>
        internal static string TIME {
            get {
                return ResourceManager.GetString("TIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переключить-Кол-во.
        /// </summary>
        internal static string TOGGLE_COUNT {
            get {
                return ResourceManager.GetString("TOGGLE_COUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переключить счетчик.
        /// </summary>
        internal static string TOGGLE_COUNTER {
            get {
                return ResourceManager.GetString("TOGGLE_COUNTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тонус.
        /// </summary>
        internal static string TONE {
            get {
                return ResourceManager.GetString("TONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на тихий.
        /// </summary>
        internal static string TONE_NONE {
            get {
                return ResourceManager.GetString("TONE_NONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тоны.
        /// </summary>
        internal static string TONES {
            get {
                return ResourceManager.GetString("TONES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Всего.
        /// </summary>
        internal static string TOTAL {
            get {
                return ResourceManager.GetString("TOTAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Всего просканировано документов.
        /// </summary>
        internal static string TOTAL_SCANNED_DOCUMENTS {
            get {
                return ResourceManager.GetString("TOTAL_SCANNED_DOCUMENTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Погремушка {0} сенсорной панели Multi-Feed, чтобы снова завершить калибровку..
        /// </summary>
        internal static string TOUCH_MSG {
            get {
                return ResourceManager.GetString("TOUCH_MSG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на КАЛИБРОВКА СЕНСОРНОГО ЭКРАНА.
        /// </summary>
        internal static string TOUCHSCREEN_CALIBRATION_CONFIRMATION {
            get {
                return ResourceManager.GetString("TOUCHSCREEN_CALIBRATION_CONFIRMATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Калибровка сенсорного экрана - сообщение.
        /// </summary>
        internal static string TOUCHSCREEN_CALIBRATION_TITLE {
            get {
                return ResourceManager.GetString("TOUCHSCREEN_CALIBRATION_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Традиционный китайский.
        /// </summary>
        internal static string TRADITIONAL_CHINESE {
            get {
                return ResourceManager.GetString("TRADITIONAL_CHINESE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ВРЕМЯ ТРАНСПОРТИРОВКИ.
        /// </summary>
        internal static string TRANSPORT_ON_HOURS {
            get {
                return ResourceManager.GetString("TRANSPORT_ON_HOURS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Турецкий.
        /// </summary>
        internal static string TURKISH {
            get {
                return ResourceManager.GetString("TURKISH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перезапуск сканера. Пожалуйста, подождите...
        ///Убедитесь, что пустой лист бумаги полностью введен без пятен.
        ///
        ///Продолжайте использовать предоставленного патч-рамку при выполнении калибровки..
        /// </summary>
        internal static string UDDS_CAL_MSG {
            get {
                return ResourceManager.GetString("UDDS_CAL_MSG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Калибровка UDDS Feed.
        /// </summary>
        internal static string UDDS_CALIBRATION_TITLE {
            get {
                return ResourceManager.GetString("UDDS_CALIBRATION_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на вверх по шкале.
        /// </summary>
        internal static string UPSCALE {
            get {
                return ResourceManager.GetString("UPSCALE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ПОЛЬЗОВАТЕЛЬСКИЙ СЧЕТ.
        /// </summary>
        internal static string USER_COUNTER {
            get {
                return ResourceManager.GetString("USER_COUNTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Очень высокий.
        /// </summary>
        internal static string VERY_HIGH {
            get {
                return ResourceManager.GetString("VERY_HIGH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объем.
        /// </summary>
        internal static string VOLUME {
            get {
                return ResourceManager.GetString("VOLUME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переключить режим повторного сканирования.
        /// </summary>
        internal static string VRS_RESCAN {
            get {
                return ResourceManager.GetString("VRS_RESCAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предупреждение.
        /// </summary>
        internal static string WARNING {
            get {
                return ResourceManager.GetString("WARNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ПРИРАЩЕНИЕ Y MAG.
        /// </summary>
        internal static string Y_MAG_ADJUST {
            get {
                return ResourceManager.GetString("Y_MAG_ADJUST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ДА.
        /// </summary>
        internal static string YES {
            get {
                return ResourceManager.GetString("YES", resourceCulture);
            }
        }
    }
}
