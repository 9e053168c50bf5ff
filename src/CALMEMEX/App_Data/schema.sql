CREATE TABLE News (Id INTEGER PRIMARY KEY, Title TEXT, SortContent TEXT, Content TEXT, DateCreate DATETIME NOT NULL);
CREATE TABLE Pages (Id INTEGER PRIMARY KEY, Content TEXT, Type INT NOT NULL, TypeName TEXT);
INSERT INTO Pages (Content, Type, TypeName) VALUES
    ('<p>Thông tin giới thiệu phòng khám.</p>', 1, 'Giới thiệu'),
    ('<p>Bảng giá các dịch vụ khám chữa bệnh.</p>', 2, 'Bảng giá dịch vụ'),
    ('<p>Hướng dẫn thủ tục khám bệnh.</p>', 3, 'Hướng dẫn khách hàng');
