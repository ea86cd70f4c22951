CREATE TABLE Categories (CategoryName TEXT);
INSERT INTO Categories VALUES ('Beverages'), ('Condiments'), ('Confections'), ('Dairy Products'), ('Grains/Cereals'), ('Meat/Poultry'), ('Produce'), ('Seafood');
